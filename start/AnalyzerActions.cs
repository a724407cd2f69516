using System;
using DortaTor.TypeDefinitions.Events;

namespace DortaTor.Start
{
    /// <summary>
    /// The action on an analyzer platform (002) in a channel's chain: the channel's download launches the
    /// analyzer through the platform. It ends as the host ends a session: it saves the project and closes,
    /// and the analyzers stop monitoring, disconnect and close.
    /// </summary>
    public static partial class Program
    {
        // The host's download: a channel with an analyzer platform in its chain (a node label starting with
        // "DEVICE_Platform") hands it a UI client and a process slot and asks it to launch the analyzer,
        // which creates or opens the channel's project, loads its view, connects and, with the feature
        // "monitor", enables the bus monitor and starts a capture. The channel then configures the
        // analyzer's bus from each node's emulator settings; where it stops, the host reports that and goes
        // on. After the job the host saves the project and closes the application.
        private static void Analyze(Session session)
        {
            try
            {
                session.Download();
            }
            catch (Exception e)
            {
                session.Output.WriteLine("error: the download stopped in " + e.TargetSite?.Name + ": " + e.GetType().Name + ": " + e.Message);
            }
            finally
            {
                session.Host.Notify(EApplicationOperation.Save);
                session.Host.Notify(EApplicationOperation.ApplicationClosing);
            }
        }
    }
}
