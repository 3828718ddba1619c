// Stand-in for ClickOnce deployment (System.Deployment), which Mono does not have.
// It is not a deployment host: it only says that the program was not network deployed,
// so the skin and game files are looked for next to the executable.
namespace System.Deployment.Application
{
    internal static class ApplicationDeployment
    {
        public static bool IsNetworkDeployed
        {
            get { return false; }
        }
    }
}
