namespace dormeTro
{
    internal class Version
    {
        // Development state
        public static bool @beta = false;
        // Major version
        public static int Major = 3;
        // Minor version
        public static int Minor = 0;
        // Build version
        public static int Build = 9;
        // Revision version
        public static int Revision = 6541;
        // Return version
        public static string version()
        {
            return "Version: " + Major + "." + Minor + "." + Build + "." + Revision + (@beta ? "\nBeta release: " : "");
        }
    }
}
