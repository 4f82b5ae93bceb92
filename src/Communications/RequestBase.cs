/*
 * Performs one HTTP POST to a fixed server URL as a coroutine. It sends the collected key/value
 * pairs as a single JSON field, along with the stored cookie, the app version and a language
 * header. Transact reports progress through OnProgressChange, turns a stall longer than TimeOut
 * seconds into a timeout, stops at once on HTTP-status errors and may retry other failures. On
 * success it stores any new cookie and calls OnRequestCompleted, which subclasses override to
 * build the reply model passed to OnCompleted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

namespace Communications
{
    [Serializable]
    public class RequestBase
    {
        /// <summary>
        /// Seconds of unscaled time waited after a timeout or non-fatal error, before the next
        /// attempt or the error report.
        /// </summary>
        public const float m_RetryWait = 0.5f;
        private string URL = "http://localhost/game/interfaces.php";
        public Action<WWW ,BaseModel> OnCompleted;
		public Action<float> OnProgressChange;
        public Action<string> OnError;

        /// <summary>タイムアウトの秒数</summary>
        public float                TimeOut         = 10.0f;

        /// <summary>リクエストファイルのタイプ</summary>
        public RequestType          RequestFileType;

        /// <summary>リクエストするURL</summary>
        private WWW                 www;

        public RequestStatus Status
        {
            get
            {
                return _status;
            }
        }

        private RequestStatus       _status;

        private Dictionary<string, string> postData = new Dictionary<string, string>();
		private int mRetryCount = 5;
		/// <summary>
		/// Remaining retries. Starting at 0, a failed attempt reports OnError at once. Trace with a
		/// start of 2: after the first failure 2 &gt; 0 allows a second attempt (count 1), then 1
		/// &gt; 0 a third (count 0), whose failure meets the retryCount == 0 check and reports
		/// OnError.
		/// </summary>
		private int retryCount = 0;

        /// <summary>
        /// キーと値を指定しデータを追加できます
        /// </summary>
        public void PutData( string key, string data )
        {
            // A repeated key replaces the earlier value, so the last PutData wins.
            if( postData.ContainsKey( key ) == false )
            {
                postData.Add( key, data );
            }
            else
            {
                postData[key] = data;
            }
        }
		
        /// <summary>
        /// coroutine
        /// </summary>
        public virtual IEnumerator Transact()
        {
            _status = RequestStatus.Initialize;

            float time = 0.0f; 
            float progress = 0.0f;

            // The form is built once and reused by every attempt.
            WWWForm formData = CreateRequestFormData();
			do
			{

				_status = RequestStatus.Connecting;

				progress = 0.0f;

				Hashtable headers = new Hashtable();
				// The cookie is reread from PlayerPrefs on each attempt, so one stored by an
				// earlier response is sent.
				headers.Add("Cookie", CookieManager.GetCookie());
				headers.Add("apv", Native.GetAppVersion());
				if (Application.systemLanguage == SystemLanguage.Japanese)
				{
					headers.Add("Accept-Language", "ja");
				}
				else
				{
					headers.Add("Accept-Language", "en");
				}

				/// リクエストを作成する
				RequestFileType = RequestType.General;
				// Only an override of CreateRequestFormData returning null reaches the GET branch;
				// the base form is never null.
				if (formData == null)
					www = new WWW(URL, null, headers);
				else
					www = new WWW(URL, formData.data, headers);

                Debug.Log("URL:" + URL +" LEFT TRY:" + retryCount);

                /// Transactコール時点の進捗状況を与える
                OnRequestProgressChange(progress);

				// Polls once per frame until the transfer ends, fails or the status is switched to
				// Timeout.
				while (www.isDone == false && www.error == null && _status == RequestStatus.Connecting)
				{
					// プログレスバーを更新する
					if (www.progress != progress)
					{
						// The stall clock restarts whenever progress moves, so TimeOut limits time
						// without progress, not total time. For example, a download stuck at 0.3
						// for over 10 seconds times out.
						time = 0.0f;
						progress = www.progress;

						/// 進捗状況をコールバック
						OnRequestProgressChange(progress);
					}
					else
					{
						// Uses unscaled time, so the timeout also fires while the time scale is 0.
						time += Time.unscaledDeltaTime;
					}

					// タイムアウト判定
					if (time > TimeOut)
						_status = RequestStatus.Timeout;

					yield return new WaitForEndOfFrame();
				}

                Debug.Log("Error:" + www.error);

                // エラー状況を返却
				if (string.IsNullOrEmpty(www.error) == false || _status == RequestStatus.Timeout)
				{
					string errorMessage = string.Empty;

					if (_status == RequestStatus.Timeout)
					{
						errorMessage = "timeout";

						yield return CommonMethod.WaitForSecondsIgnoreTimeScale (m_RetryWait);
					}
					else 
					{
                        // Errors naming these HTTP codes are final: the error is reported
                        // immediately, with no wait or retry.
                        if (www.error.Contains("404") || www.error.Contains("403") || www.error.Contains("500") || www.error.Contains("503"))
                        {
                            OnError(www.error);
                            _status = RequestStatus.ERROR_FATAL;
                            yield break;
						}
                        else
                        {
                            errorMessage = www.error;

                            _status = RequestStatus.ERROR_UNKNOWN;

                            yield return CommonMethod.WaitForSecondsIgnoreTimeScale (m_RetryWait);
                        }
					}

					www.Dispose();

                    // With retries left, the error is only logged and the loop condition decides
                    // whether to try again.
                    if(retryCount == 0)
                    {
                     
                        OnError(errorMessage);
                        yield break;
                    }
					Debug.LogError (errorMessage);
				}
				else 
				{
					_status = RequestStatus.Done;
					OnRequestProgressChange(1.0f);

					// Unity's WWW reports response header names in upper case, hence this key.
					if (www.responseHeaders.ContainsKey("SET-COOKIE"))
					{
						CookieManager.SetCookie(www.responseHeaders["SET-COOKIE"]);
					}

                    OnRequestCompleted(www);

					// Leaves the do-while, so no further attempt is made.
					break;
				}

			}
            while (retryCount-- > 0);
        }

        protected virtual void OnRequestProgressChange( float progress ) {
            if( OnProgressChange != null )
                OnProgressChange( progress );
        }

        /// <summary>リクエスト終了時の処理です</summary>
        /// <param name="www">リクエスト先から返却されてきたものです</param>
        protected virtual void OnRequestCompleted( WWW www )
        {
            Debug.Log( www.text );

            // The base passes no model; TextRequest and JsonRequest override this to supply one.
            if( OnCompleted != null )
                OnCompleted( www, null );
        }

        protected virtual void OnRequestError( string message )
        {
            if( OnError != null )
                OnError( message );
        }

        /// <summary>リクエスト用のWWWFormClassを作成します、継承先でオーバーライドすることでフォームデータの作り方を変更出来ます</summary>
        /// <returns>リクエスト用のフォームデータ</returns>
		public virtual WWWForm CreateRequestFormData()
		{
			var request = new WWWForm();

			// An empty request still gets one blank field, so a body exists and WWW posts rather
			// than gets.
			if (postData.Count == 0)
			{
				request.AddField(string.Empty, string.Empty);
				return request;
			}

			// All pairs travel inside one field named data, e.g.
			// {"Interface":"GetText","Function":"x"}.
			request.AddField("data", LitJson.JsonMapper.ToJson(postData));
			return request;
		}

        public void ToDestroy()
        {
            // Requires that Transact has already created the request; before that, www is null.
            www.Dispose ();
            www = null;
        }

        public void Abort()
        {
            www.Dispose();
        }
    }
}
