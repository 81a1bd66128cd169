// PluginManager.cs names this namespace in a using directive but uses nothing from it:
// it is declared here, empty, so that the directive resolves.
namespace PacketProtocolData
{
}
