namespace Galdalin.EngagementCommands
{
    // The commands the service forwards to a registered engagement app over its socket. The tree numbers them
    // nowhere (the engagement app's side is not in it): they take the numbers of the service commands they forward
    // (ServiceCommandType.CreateTempDirectory = 105, LaunchIWW = 203), which collide with nothing.
    public enum EngagementCommandType
    {
        CreateTempDirectory = 105,
        LaunchIWW = 203,
    }
}
