/*
 * Fetches the complete video list rather than only new videos. It calls the service action
 * GetAllVideos with no last-update filter and caches the list under its own key, AllYoutubeItems,
 * instead of the base class key. A system task drops that cached entry first to force a reload.
 */
using Dorlevel.Common.Interface;
using Dorlevel.Common.Model;
using Dorlevel.Common.Models;
using Dorlevel.Utils;
using System;
using System.Collections.Generic;

namespace Dorlevel.NTask.Executer
{
    internal class YoutubeSearchAllVideosExecuter : YoutubeSearchExecuter
    {
        /// <summary>
        /// Each class declares its own private lock, so this one is separate from the base class
        /// lock and belongs to the instance.
        /// </summary>
        private readonly object Lockobj = new object();

        public override ITaskExecuteResult Run(ITaskSettings pTaskSettings)
        {
            lock (Lockobj)
            {
                try
                {
                    if (pTaskSettings.SYSTEMTASK)
                        DorlevelObjectCache.Instance.Remove("AllYoutubeItems");

                    if (!DorlevelObjectCache.Instance.Contains("AllYoutubeItems"))
                    {
                        var result = GetYoutubeVideosFromDorlevel(pTaskSettings);
                        // Cached with 0 as the duration argument, where the base class passes
                        // 1440.
                        DorlevelObjectCache.Instance.Add("AllYoutubeItems", result, 0);

                    }

                    var items = DorlevelObjectCache.Instance.Get<List<YoutubeItem>>("AllYoutubeItems");
                    // Success carries only a message, not the list; the list stays in the cache.
                    if (items.isAssigned())
                        return new TaskExecuteResult
                        {
                            Status = Common.Enum.CodeExecuteStatus.Success,
                            Msg = "Tüm youtube videoları getirildi",
                        };
                    else
                        throw new Exception("Tanıtım videoları bulunamadı.");
                }
                catch (Exception ex)
                {
                    pTaskSettings.SendNotification = false;
                    return new TaskExecuteResult { Status = Common.Enum.CodeExecuteStatus.Error, ExecuterEx = ex };
                }
            }
        }

        protected override string GetActionName()
        {
            return "GetAllVideos";
        }

        /// <summary>
        /// Empty, so the request carries no LastUpdateDate and Youtube.SearchDate is not read.
        /// </summary>
        protected override string GetLastUpdateDateRestriction(ITaskSettings pTaskSettings)
        {
            return "";
        }
    }
}
