/*
 * Wraps the platform server's HTTP API for the client. Each public call hands a BaseRequest to
 * CallWlpt, which serializes its Data to JSON, sends it to a fixed path under
 * GlobalUser.ServiceUrl, deserializes the reply into a BaseResponse and writes a transaction log
 * with passwords masked. Headers are rebuilt per call from the shared GlobalUser.CurrentUser: a
 * Bearer header when an access token is held, a Basic header otherwise, plus a language code.
 * UserLogin clears the token first, so the login request goes out with the Basic header.
 */
using log4net;
using Newtonsoft.Json;
using CymeDor.Common;
using CymeDor.Entity;
using CymeDor.Entity.PlatForm;
using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;

namespace CymeDor.Services
{
    public class PlatFormService
    {
        /// <summary>
        /// Shared by all calls; set once in the static constructor, named after this class.
        /// </summary>
        private static readonly ILog logger;

        static PlatFormService()
        {
            PlatFormService.logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }


        /// <summary>
        /// Unlike the other calls, this takes the base URL as a parameter and calls
        /// HttpHelper.HttpGet directly, so it writes no transaction log.
        /// </summary>
        public static BaseResponse<object> GetServerStatus(string serviceUrl)
        {
            try
            {
                string responseBody = HttpHelper.HttpGet(serviceUrl, "/client/data/checkServerStatus", GtorDicHeader());
                if (string.IsNullOrWhiteSpace(responseBody))
                {
                    // Callers must tell three outcomes apart: null for a blank body, a parsed
                    // response, or a Fail code from the catch.
                    return null;
                }
                else
                {
                    return FromResponseData<BaseResponse<object>>(responseBody);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including unreachable server or bad JSON, is reported as Fail
                // instead of throwing.
                return new BaseResponse<object>() { Code = EReturnCode.Fail };
            }
        }

        public static BaseResponse<CenterDictDataSyncResp> GetCommonData(BaseRequest<CenterDictDataSyncReq> reqData)
        {
            return CallWlptGet<CenterDictDataSyncReq, CenterDictDataSyncResp>(reqData, "/client/data/baseData","application/x-www-form-urlencoded;charset=utf-8");
        }

        public static BaseResponse<UploadUserDataResp> UploadUserData(BaseRequest<UploadUserDataReq> reqData)
        {
            return CallWlptPost<UploadUserDataReq, UploadUserDataResp>(reqData, "/client/data/upload", "application/json;charset=utf-8");
        }

        public static BaseResponse<UserDataSyncResp> GetUserBusinessData(BaseRequest<UserDataSyncReq> reqData)
        {
            // The type value is placed into the query string as-is; for type 2 the path becomes
            // "/client/data/syncMeData?type=2". Data must be non-null here, or this line throws
            // before any request is sent.
            string urlPath = String.Format("/client/data/syncMeData?type={0}", reqData.Data.type);
            return CallWlptGet<UserDataSyncReq, UserDataSyncResp>(reqData, urlPath,"application/x-www-form-urlencoded;charset=utf-8");
        }

        public static BaseResponse<UserLoginInfo> UserLogin(BaseRequest<UserLoginReq> reqData)
        {
            try
            {
                // The username and password travel in the JSON body (reqData.Data), not in the URL,
                // where server and proxy logs would record them.
                string urlPath = "/auth/login";

                // With the token empty, GtorDicHeader falls back to the Basic header for this
                // request, and an old token is dropped even if the login then fails. Exceptions
                // from CallWlpt, including BusinessKeyException, are turned into a Fail response
                // carrying the message.
                GlobalUser.CurrentUser.access_token = "";

                return CallWlptPost<UserLoginReq, UserLoginInfo>(reqData, urlPath, "application/json;charset=utf-8");
            }
            catch (Exception ex)
            {
                //返回错误
                return new BaseResponse<UserLoginInfo>() { Code = EReturnCode.Fail, Msg = ex.Message };
            }
        }

        public static BaseResponse<UserLoginOutResp> UserLoginOut(BaseRequest<UserLoginOutReq> reqData)
        {
            return CallWlptPost<UserLoginOutReq, UserLoginOutResp>(reqData, "/auth/logout","application/x-www-form-urlencoded;charset=utf-8");
        }

        public static BaseResponse<List<CenterAuditStatuSyncResp>> GetCenterAuditResult(BaseRequest<CenterAuditStatuSyncReq> reqData)
        {
            return CallWlptPost<CenterAuditStatuSyncReq, List<CenterAuditStatuSyncResp>>(reqData, "/client/data/getAllStatus", "application/json;charset=utf-8");
        }

        public static BaseResponse<CenterVersionSyncResp> GetCenterVersion(BaseRequest<CenterVersionSyncReq> reqData)
        {
            return CallWlptGet<CenterVersionSyncReq, CenterVersionSyncResp>(reqData, "/client/version/getVersion", "application/x-www-form-urlencoded;charset=utf-8");
        }

        /// <summary>
        /// Both GET and POST go through HttpHelper.HttpPost, with protocolType selecting the method
        /// and the serialized Data passed as the payload. The log entry is completed and written in
        /// the finally block, so every call is logged whether it succeeds or fails.
        /// </summary>
        private static BaseResponse<TResp> CallWlpt<TReq, TResp>(BaseRequest<TReq> req, EProtocolType protocolType, string urlPath, string contentType = "application/x-www-form-urlencoded;charset=utf-8")
            where TReq : class, new()
            where TResp : class, new()
        {
            DateTime beginTime = DateTime.Now;
            string jsonPostData = CtorPostData(req.Data);
            string result = string.Empty;
            BaseResponse<TResp> resData = null;
            Exception err = null;
            PlatTransactionLog log = new PlatTransactionLog()
            {
                BeginTime = beginTime,
                // The login body's password is masked, as is any password in the URL.
                RequestBody = Regex.Replace(jsonPostData, "\"password\":\"(\\\\.|[^\"\\\\])*\"", "\"password\":\"***\""),
                RequestUrl = urlPath == null ? urlPath : Regex.Replace(urlPath, "password=[^&]*", "password=***"),
                ResponseBody = string.Empty
            };

            Dictionary<string, string> dicHeader = GtorDicHeader();
            try
            {
                result = HttpHelper.HttpPost(GlobalUser.ServiceUrl + urlPath, jsonPostData, contentType, protocolType, dicHeader);
                log.ResponseBody = result;
                resData = FromResponseData<BaseResponse<TResp>>(result);
                // If the body deserializes to null, reading Code throws, and the general catch
                // below records that exception.
                log.ReturnCode = resData.Code;
            }
            catch (WebException ex)
            {
                log.Exception = ex.ToString();
                err = ex;
            }
            catch (Exception ex)
            {
                log.Exception = ex.ToString();
                err = ex;
            }
            finally
            {
                var end = DateTime.Now;
                log.EndTime = end;
                if (!string.IsNullOrWhiteSpace(log.Exception))
                {
                    logger.Error(log.Exception);
                }
                // Written as JSON after any error line, giving begin and end times, masked
                // request, response body and return code.
                logger.Info(JsonConvert.SerializeObject(log));
            }
            if (err != null)
            {
                // A WebException, or any failure before a body arrived, becomes the generic
                // service-error key. Other failures after a body arrived are rethrown unchanged,
                // for example malformed JSON in a successful reply.
                if (string.IsNullOrWhiteSpace(log.ResponseBody) || err is WebException)
                {
                    throw new BusinessKeyException(ShowMessageKey.DownloadData_ServiceError);
                }
                throw err;
            }
            else
            {
                return resData;
            }

        }

        /// <summary>
        /// Selects GET and otherwise passes every argument through to CallWlpt.
        /// </summary>
        private static BaseResponse<TResp> CallWlptGet<TReq, TResp>(BaseRequest<TReq> req, string urlPath,string contentType= "application/x-www-form-urlencoded;charset=utf-8")
            where TReq : class, new()
            where TResp : class, new()
        {
            return CallWlpt<TReq, TResp>(req, EProtocolType.GET, urlPath,contentType);
        }

        /// <summary>
        /// Selects POST and otherwise passes every argument through to CallWlpt.
        /// </summary>
        private static BaseResponse<TResp> CallWlptPost<TReq, TResp>(BaseRequest<TReq> req, string urlPath, string contentType = "application/x-www-form-urlencoded;charset=utf-8")
            where TReq : class, new()
            where TResp : class, new()
        {
            return CallWlpt<TReq, TResp>(req, EProtocolType.POST, urlPath, contentType);
        }

        private static TResp FromResponseData<TResp>(string bodyStr)
        {
            TResp data;
            // Newtonsoft throws on malformed JSON, and CallWlpt relies on that exception to report
            // a bad reply.
            data = JsonConvert.DeserializeObject<TResp>(bodyStr);
            return data;
        }

        private static string CtorPostData(object obj)
        {
            JsonSerializerSettings jsetting = new JsonSerializerSettings();
            // Null properties are left out of the JSON, so unset optional fields are absent rather
            // than sent as null.
            jsetting.NullValueHandling = NullValueHandling.Ignore;//忽略空值
            string jsonPostData = JsonConvert.SerializeObject(obj, jsetting);
            return jsonPostData;
        }

        private static Dictionary<string,string> GtorDicHeader()
        {
            // Read on every call, so a token stored after login takes effect on the very next
            // request.
            string key = GlobalUser.CurrentUser.access_token;

            if (String.IsNullOrWhiteSpace(GlobalUser.CurrentUser.access_token) == true)
            {
                // Used whenever no token is held, which includes login itself.
                key = "Basic <BASIC_AUTH_CREDENTIALS>";
            }
            else
            {
                key = "Bearer " + key;
            }

            // Any language other than Chinese, including values added later, is sent as en_US.
            return new Dictionary<string, string>()
            {
                { "Authorization",key},
                { "Language",GlobalUser.CurrentUser.CurrentLanguage==ELanguage.Chinese?"zh_CN":"en_US" }
            };
        }

    }

}
