/*
 * Fetches new promo videos from a video web service and reports them as a task result. The fetch
 * makes two GET calls. The first returns an encrypted token, and its timestamp is re-encrypted and
 * sent with the second call, together with the customer ID, the executable's file version and the
 * filter from GetLastUpdateDateRestriction. Run caches the list under YoutubeItems with a duration
 * argument of 1440 and builds a message from its count. Subclasses change the action and the
 * filter through the two virtual methods.
 */
using Dorlevel.Common.Interface;
using Dorlevel.Common.Model;
using Dorlevel.Common.Models;
using Dorlevel.Utils;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Web;

namespace Dorlevel.NTask.Executer
{
    internal class YoutubeSearchExecuter : ITaskExecuter
    {
        /// <summary>
        /// Per-instance lock, so concurrent Run calls on one executer do the cache check and fetch
        /// one at a time.
        /// </summary>
        private readonly object Lockobj = new object();

        public virtual ITaskExecuteResult Run(ITaskSettings pTaskSettings)
        {
            lock (Lockobj)
            {
                try
                {
                    // Notification starts on and is turned off for an empty result or an error.
                    pTaskSettings.SendNotification = true;
                    // A system task discards the cached list so this run fetches again; other runs
                    // reuse the list while it stays cached.
                    if (pTaskSettings.SYSTEMTASK)
                        DorlevelObjectCache.Instance.Remove("YoutubeItems");

                    if (!DorlevelObjectCache.Instance.Contains("YoutubeItems"))
                    {
                        var result = GetYoutubeVideosFromDorlevel(pTaskSettings);
                        DorlevelObjectCache.Instance.Add("YoutubeItems", result, 1440);

                    }

                    var items = DorlevelObjectCache.Instance.Get<List<YoutubeItem>>("YoutubeItems");

                    var msg = "";
                    // A missing list and an empty list both give Success, the no-new-videos
                    // message and no notification; only the missing case leaves Result unset. With
                    // 3 items, the message says 3 and Result holds the three items.
                    if (items.isAssigned())
                    {
                        if (items.Count == 0)
                        {
                            msg = "Dorlevel ERP için YouTube kanalında yeni tanıtım videosu bulunamamıştır.";
                            pTaskSettings.SendNotification = false;
                        }
                        else
                            msg = string.Format(
                            "Dorlevel ERP için YouTube kanalına {0} yeni tanıtım videosu yüklenmiştir. İzlemek için tıklayınız.", items.Count);

                        return new TaskExecuteResult
                        {
                            Status = Common.Enum.CodeExecuteStatus.Success,
                            Msg =msg,
                            Result = items
                        };
                    }
                    else
                    {
                        msg = "Dorlevel ERP için YouTube kanalında yeni tanıtım videosu bulunamamıştır.";
                        pTaskSettings.SendNotification = false;
                        return new TaskExecuteResult
                        {
                            Status = Common.Enum.CodeExecuteStatus.Success,
                            Msg = msg,
                        };
                    }
                }
                catch (Exception ex)
                {
                    pTaskSettings.SendNotification = false;
                    return new TaskExecuteResult { Status = Common.Enum.CodeExecuteStatus.Error, ExecuterEx = ex };
                }
            }
        }

        /// <summary>
        /// Converts to UTC and formats in the sortable pattern with a trailing Z, e.g. 10:00 local
        /// time at UTC+3 becomes T07:00:00Z.
        /// </summary>
        private string DateToYouTubeFormat(DateTime dt)
        {
            CultureInfo provider = new CultureInfo("tr-TR");
            return dt.ToUniversalTime().ToString("s", provider) + "Z";
        }

        protected List<YoutubeItem> GetYoutubeVideosFromDorlevel(ITaskSettings pTaskSettings)
        {
            string baseApiUrl = @"http://video-service.example:9005/YouTube";
            // A configured address that is not null replaces the built-in default.
            baseApiUrl = UtiliyExtentions.GetVideoServiceAddress() ?? baseApiUrl;

            string serverName = Environment.MachineName;
            string customerId = UtiliyExtentions.GetCustomerID();
            // For an internal licence, both calls also carry the machine name as ServerName.
            bool isInternalLic = UtiliyExtentions.IsInternalLic();

            string fileLoc = UtiliyExtentions.GetDorlevelProgramDizin();
            fileLoc = Path.Combine(fileLoc, "ephesus.exe");
            // Reads the file version of the executable in the program directory; it is sent as
            // DorlevelVersion in the second call.
            var ephesusFiVer = FileVersionInfo.GetVersionInfo(fileLoc).FileVersion;

            try
            {
                // 1.Step : Token'I almak icin servise cagri
                string finalBaseApiUrl;
                if (isInternalLic)
                {
                    finalBaseApiUrl = baseApiUrl + "/GetToken?CustomerID=" + customerId + "&ServerName=" + serverName;
                }
                else
                    finalBaseApiUrl = baseApiUrl + "/GetToken?CustomerID=" + customerId;

                var client = new RestClient(finalBaseApiUrl);
                client.Timeout = -1;
                var request = new RestRequest(Method.GET);
                request.RequestFormat = RestSharp.DataFormat.Json;
                //alinan token'i acarak icindeki degerleri aliyoruz

                var tokenResponse = client.Execute(request);

                // Any status other than 200 on either call throws with the client's error message,
                // and Run turns that into an Error result.
                if (tokenResponse.StatusCode == HttpStatusCode.OK)
                {
                    // The quotes around the token body are stripped before decrypting, and the
                    // decrypted text is deserialized as JSON into a Token.
                    var decriptResult = new LogoCrypt().Decrypt(tokenResponse.Content.Replace("\"", ""));
                    var tokenItemObj = JSonSerializer<Token>.DeSerialize(decriptResult);
                    // Only the token's TimeStamp is sent back. It is re-encrypted and URL-encoded
                    // so that characters such as + or / survive in the query string.
                    var TimeStampEncrypted = HttpUtility.UrlEncode(new LogoCrypt().Encrypt(tokenItemObj.TimeStamp));

                    string finalBaseApiUrl2;
                    if (isInternalLic)
                    {
                        // The restriction text is either empty or starts with &, so it is appended
                        // directly between the parameters.
                        finalBaseApiUrl2 = baseApiUrl + @"/" + GetActionName() + "?CustomerID=" + customerId + "&EncryptedTimeStamp=" + TimeStampEncrypted + GetLastUpdateDateRestriction(pTaskSettings) + "&DorlevelVersion=" + ephesusFiVer + "&ServerName=" + serverName;
                    }
                    else
                        finalBaseApiUrl2 = baseApiUrl + @"/" + GetActionName() + "?CustomerID=" + customerId + "&EncryptedTimeStamp=" + TimeStampEncrypted + GetLastUpdateDateRestriction(pTaskSettings) + "&DorlevelVersion=" + ephesusFiVer;
                    
                    client = new RestClient(finalBaseApiUrl2);
                    client.Timeout = -1;
                    request = new RestRequest(Method.GET);
                    var response = client.Execute(request);
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // Each video becomes an item whose title and description have HTML
                        // entities decoded and whose watch URL is built from the video ID.
                        List<YouTubeVideo> taskResultObj = JSonSerializer<List<YouTubeVideo>>.DeSerialize(response.Content);
                        List<YoutubeItem> items = new List<YoutubeItem>();
                        foreach (var item in taskResultObj)
                        {
                            items.Add(new YoutubeItem
                            {
                                Id = item.VideoID,
                                Title = HttpUtility.HtmlDecode(item.Title),
                                Url = @"http://www.youtube.com/watch?v=" + item.VideoID,
                                Description = HttpUtility.HtmlDecode(item.Description)
                            });
                        }
                        return items;
                    }
                    else
                    {
                        throw new Exception("video-service.example servisine erişilememiştir: " + response.ErrorMessage);
                    }
                }
                else
                {
                    throw new Exception("video-service.example servisine erişilememiştir: " + tokenResponse.ErrorMessage);
                }
            }
            catch (Exception)
            {
                // Rethrows the exception unchanged, keeping its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Parses Youtube.SearchDate with the shared date format and sends it as LastUpdateDate in
        /// yyyy-MM-ddTHH:mm:ss form. If the key is absent, the dictionary lookup throws.
        /// </summary>
        protected virtual string GetLastUpdateDateRestriction(ITaskSettings pTaskSettings)
        {
            var paramsDict = GetParams(pTaskSettings);

            DateTime date = DateTime.ParseExact((dynamic)paramsDict["Youtube.SearchDate"], UtiliyExtentions.DateFormatString, null);
            return "&LastUpdateDate=" + date.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss");
        }

        protected virtual string GetActionName()
        {
            return "GetVideos";
        }

        /// <summary>
        /// Copies the task parameters into a dictionary; when a key repeats, the first value is
        /// kept.
        /// </summary>
        protected Dictionary<string, object> GetParams(ITaskSettings pTaskSettings)
        {
            Dictionary<string, object> paramsDict = new Dictionary<string, object>();

            foreach (var item in pTaskSettings.PARAMS)
            {
                if (!paramsDict.ContainsKey(item.KEY))
                    paramsDict.Add(item.KEY, item.VALUE);
            }
            return paramsDict;
        }
    }
}
