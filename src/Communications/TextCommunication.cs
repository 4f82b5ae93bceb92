/*
 * Runs one server call as a short-lived component. Start creates the request through the
 * overridable CreateRequest, puts Interface, Function and the JSON-encoded Form into it, and runs
 * its Transact coroutine on this object. The reply is checked for server errors and maintenance
 * notices before the success callback is used, and in every outcome the GameObject destroys
 * itself, which clears the callbacks. TextModel is the reply type used when the body is taken as
 * plain text.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Communications
{
    /// <summary>
    /// Mono simple server text communication.
    /// Default Interface is GetText. (Response)
    /// </summary>
    public class TextCommunication : MonoBehaviour
    {
        public Action<BaseModel> OnCompleted;
        public Action<float> OnProgressChanged;
        public Action<string> OnError;
        public string Interface;
        public string Function;
        public Type ResultType;
        public Dictionary<string, string> Form;

        /// <summary>
        /// Real time rather than scaled time, so the logged duration also counts frames run with a
        /// time scale of 0.
        /// </summary>
        private float mDbgConnectStartTime;

        protected virtual bool IsSecure
        {
            get { return false; }
        }

        protected virtual Hashtable getPostParams()
        {
            return null;
        }

        protected virtual void Start()
        {
            mDbgConnectStartTime = Time.realtimeSinceStartup;
            var com = CreateRequest();
            Debug.Log (("Communicating [" + Interface + "]->(" + Function + ")").Color (Color.green));
            com.PutData("Interface", Interface);
            com.PutData("Function", Function);

            if (Form != null)
            {
                // Form is encoded to a JSON string here, then encoded again as one value inside
                // the data field.
                var data = LitJson.JsonMapper.ToJson(Form);
                Debug.Log("PutData:" + data);
                com.PutData("Params", data);
            }
            // The request calls back into this component, which removes itself only from these
            // callbacks, so it stays alive until Transact reports.
            com.OnCompleted = ConnectCallback;
			com.OnProgressChange = ProgressCallback;
            com.OnError = OnErrorCallback;
            Debug.Log("Start Transact".Color(Color.cyan));
            StartCoroutine(com.Transact());
        }

        protected virtual RequestBase CreateRequest()
        {
            TextRequest request = new TextRequest();
            return request;
        }

		void ProgressCallback(float progress)
		{
			if (OnProgressChanged != null)
			{
                OnProgressChanged( progress );
			}
		}

		void ConnectCallback( WWW www, BaseModel result)
		{
			Debug.Log(string.Format( "[{0}] Finished in\n\t{1} sec",GetType().Name, Time.realtimeSinceStartup - mDbgConnectStartTime));

			// The log line joins every entry, so a reply with one entry is reported as well.
			if (result.Errors != null && result.Errors.Count > 0)
			{
                Debug.LogError(string.Format ("[{0}] Failed:\n\t{1}",GetType().Name, string.Join(": ", result.Errors.ToArray())));
				// Errors take priority over Maintenance, and only the first entry of either list
				// reaches the caller.
				invokeError(result.Errors[0]);
			}
			else if (result.Maintenance != null && result.Maintenance.Count > 0)
			{
                Debug.LogError(string.Format ("[{0}] Is Maintenance:\n\t{1}", GetType().Name, string.Join(": ", result.Maintenance.ToArray())));
				invokeError(result.Maintenance[0]);
			}
			else 
			{
                string message = string.Format("[{0}] Success:", GetType().Name) + string.Format("\n{0}", result.Serialize());
                Debug.Log(message);
				invokeCompleted(result);
			}
			
			  
            // Runs after the callback, so the caller's handler still sees a live component;
            // OnDestroy then drops all callbacks.
            Destroy(gameObject);
		}

		void OnErrorCallback(string errorMessage)
		{
            Debug.LogError(string.Format("[{0}] Error:\n\t{1}", GetType().Name, errorMessage));
			invokeError(errorMessage);
            Destroy(gameObject);
		}

        void OnDestroy()
        {
            // With the delegates cleared, any later call through invokeCompleted or invokeError
            // does nothing.
            OnCompleted = null;
            OnProgressChanged = null;
            OnError = null;
        }

        protected void invokeCompleted( BaseModel result)
        {
            if (OnCompleted != null)
                OnCompleted (result);
        }

        protected void invokeError( string error)
        {
            if (OnError != null)
                OnError (error);
        }
	}
}

[Serializable]
public class TextModel : BaseModel
{
	/// <summary>
	/// The raw response body, filled in by TextRequest.
	/// </summary>
	public string Response;
}
