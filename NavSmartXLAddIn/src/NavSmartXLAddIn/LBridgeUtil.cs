/*
 * Starts and stops an external bridge executable and tracks the started process in one static
 * property shared by all callers. Whether the bridge runs is judged from that tracked process,
 * while a named mutex built from the executable's file name and the session id is created around
 * start and kill. ensureBridgeIsStarted starts a process when none is tracked or it has exited,
 * and KillBridgeProccess ends and forgets it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using NavSmartLib;

namespace NavSmartXLAddIn
{
    public class LBridgeUtil
    {
        /// <summary>
        /// True when a mutex with the bridge's name already exists; OpenExisting throws when none
        /// exists, which is logged at debug level and yields false.
        /// </summary>
        private static bool IsBridgeStarted(string bridgeFilePath)
        {
            bool retVal = false;
            try
            {
                using (Mutex mutex = Mutex.OpenExisting(GetMutexName(bridgeFilePath)))
                {
                    retVal = true;
                    mutex.Close();
                }
            }
            catch (Exception ex)
            {
                logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, "IsBridgeStarted", ex);
            }

            return retVal;
        }

        /// <summary>
        /// For example, a path ending in Bridge.exe in session 2 gives Bridge2, so each session
        /// gets its own name.
        /// </summary>
        private static string GetMutexName(string bridgeFilePath)
        {
            return (Path.GetFileNameWithoutExtension(bridgeFilePath) + Process.GetCurrentProcess().SessionId.ToString());
        }

        private static Process bridgeAddindProc { get; set; }
        /// <summary>
        /// Acts only while the tracked process runs: it is killed, its handle closed and the
        /// property cleared so later checks report not running. Failures are logged and swallowed.
        /// </summary>
        public static void KillBridgeProccess(string bridgeFilePath)
        {
            if (CheckBridgeProccessRunning(bridgeFilePath))
            {
                bool hold;

                using (Mutex mutex = new Mutex(true, GetMutexName(bridgeFilePath), out hold))
                {
                    try
                    {
                        bridgeAddindProc.Kill();
                        bridgeAddindProc.Close();
                        bridgeAddindProc = null;
                    }
                    catch (Exception ex)
                    {
                        logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, "KillBridgeProccess", ex);
                    }

                    mutex.Close();
                }
            }
        }

        /// <summary>
        /// Returns true whenever no exception occurs, including when the bridge was already
        /// running; a failure in Process.Start is logged and gives false.
        /// </summary>
        public static bool ensureBridgeIsStarted(string bridgeFilePath)
        {
            bool retVal = false;
            try
            {
                bool hold;

                using (Mutex mutex = new Mutex(true, GetMutexName(bridgeFilePath), out hold))
                {
                    if (!CheckBridgeProccessRunning(bridgeFilePath))
                    {
                        if (bridgeFilePath != null)
                        {
                            KillBridgeProccess(bridgeFilePath);
                        }
                        bridgeAddindProc = Process.Start(bridgeFilePath);
                    }
                    mutex.Close();
                }
                retVal = true;
            }
            catch (Exception ex)
            {
                logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, "ensureBridgeIsStarted", ex);
            }

            return retVal;
        }

        /// <summary>
        /// Sees only the process started by ensureBridgeIsStarted; a bridge started any other way
        /// reports false.
        /// </summary>
        public static bool CheckBridgeProccessRunning(string bridgeFilePath)
        {
            return bridgeAddindProc != null && !bridgeAddindProc.HasExited;
        }
    }
}
