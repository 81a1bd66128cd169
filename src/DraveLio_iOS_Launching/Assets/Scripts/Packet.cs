// UIStart_LoginFenreto.cs and UIStart_TeamName_Helper.cs name this namespace in a using directive but use
// nothing from it: it is declared here, empty, so that the directive resolves.
namespace Packet
{
}
