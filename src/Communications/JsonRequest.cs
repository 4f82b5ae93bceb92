/*
 * Maps the reply body onto the model type given at construction with LitJson and hands the result
 * to OnCompleted, logging the raw text first.
 */
using UnityEngine;
using LitJson;
using System;

namespace Communications
{
    public class JsonRequest : RequestBase
    {
        private Type ResultType;

        public JsonRequest(Type t)
        {
            ResultType = t;
        }

        protected override void OnRequestCompleted(WWW www)
        {
            Debug.Log(www.text);

            if (OnCompleted != null)
            {
                Debug.Log(ResultType);
                // ResultType must derive from BaseModel, or this cast throws InvalidCastException.
                OnCompleted(www, (BaseModel)LitJson.JsonMapper.ToObject(www.text, ResultType));
            }
        }
    }
}
