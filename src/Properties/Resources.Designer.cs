namespace CS_ShakeDetectionSystem.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("CS_ShakeDetectionSystem.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static byte[] Koruri_Bold
        {
            get
            {
                return (byte[])ResourceManager.GetObject("Koruri_Bold");
            }
        }
    }
}
