// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.A2BMain
{
    public static class LocalizationProviders
    {
        public static class DortaTor
        {
            public static class Plugins
            {
                public static class SigmaStudioControls
                {
                    public static class Transceivers
                    {
                        public static class A2BTransceivers
                        {
                            public static class Main
                            {
                                public static class AD243xConfigInternals
                                {
                                    public static class A2BMain
                                    {
                                        // Tab names of MaximizedMain.xaml (the register tab is named RegisterView there) and
                                        // the visibility texts the general view model takes.
                                        public static class MaximizedMain
                                        {
                                            public const string GeneralView = "GeneralView";
                                            public const string RegistorView = "RegisterView";
                                            public const string StreamView = "StreamView";
                                            public const string Visible = "Visible";
                                            public const string Collapsed = "Collapsed";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
