/*
 * Runs the ADP library's application check by constructing an AdpApplication. An AdpErrorException
 * writes its message through VisMgr.WriteMessage, pauses three seconds and ends the process with
 * exit code 1. An AdpWarningException writes its message, pauses two seconds and lets the caller
 * continue. Other exception types are not caught here.
 */
using com.intel.adp;
using Cymevio.Database.Main.Visualizer;
using System;
using System.Threading;


namespace Cymevio.Database.Main.Logic
{
    public class IntelLicense
    {

        public static void CheckIntelLicense()
        {
            try {

                VisMgr.WriteMessage("Checking license");

                // get your AppID (modify the next line)
                AdpApplicationId appId = new AdpApplicationId(0x11111111, 0x11111111, 0x11111111, 0x11111111);

                // construct current application with (appId)
                new AdpApplication(appId, false);

            }
            catch (AdpException adpExp) {

                if (adpExp is AdpErrorException) {

                    VisMgr.WriteMessage(adpExp.Message);
                    Thread.Sleep(3000);
                    Environment.Exit(1);
                }
                else if (adpExp is AdpWarningException) {

                    VisMgr.WriteMessage(adpExp.Message);
                    Thread.Sleep(2000);
                }
            }
        }

    }
}
