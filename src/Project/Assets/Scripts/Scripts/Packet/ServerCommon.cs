// C2G_Login.cs and C2P_Login.cs name this namespace in a using directive but use nothing from it:
// it is declared here, empty, so that the directive resolves.
namespace ServerCommon
{
}
