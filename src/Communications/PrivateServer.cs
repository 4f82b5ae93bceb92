/*
 * Offers one-call entry points for server requests. Each overload creates a fresh GameObject with
 * a communication component and fills in its interface name, function, form, expected result type
 * and callbacks. Nothing is sent here: the component's Start, which Unity runs after this call
 * returns, builds the request from those fields and starts the transfer, so every field is set
 * before it is read. The completion callback receives the reply cast to T, and the component
 * destroys its own GameObject after completion or error.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Communications
{
    public static class PrivateServer
    {
        public static void Request<C,T>(string function, Dictionary<string, string> form, Action<T> onCompleted, Action<float> onProgressChange, Action<string> onError) where C : TextCommunication where T : BaseModel
        {
            // C chooses the request type through its CreateRequest override, and the interface
            // name sent is the class name of C, e.g. JsonCommunication.
            TextCommunication communication = new GameObject().AddComponent<C>();
            communication.name = typeof(C).Name;
            communication.Interface = communication.GetType().Name;
            communication.Function = function;
            communication.Form = form;
            communication.ResultType = typeof(T);
            communication.OnProgressChanged = onProgressChange;
            communication.OnError = onError;
            // The cast succeeds only if the request produced an object of type T, which for
            // JsonRequest means ResultType. A null onCompleted throws when the reply arrives.
            communication.OnCompleted = (a) => {
                onCompleted((T)a);
            };         
        }

        public static void Request<T>(string @interface,string function, Dictionary<string, string> form, Action<T> onCompleted, Action<float> onProgressChange, Action<string> onError) where T : BaseModel
        {
            // This form always uses JsonCommunication and sends the caller's interface string
            // instead of a class name.
            TextCommunication communication = new GameObject().AddComponent<Communications.JsonCommunication>();
            communication.name = @interface;
            communication.Interface = @interface;
            communication.Function = function;
            communication.Form = form;
            communication.ResultType = typeof(T);
            communication.OnProgressChanged = onProgressChange;
            communication.OnError = onError;
            communication.OnCompleted = (a) => {
                onCompleted((T)a);
            };    

        }

        public static void Request<T>(string @interface, string function, Action<T> onCompleted, Action<float> onProgressChange, Action<string> onError) where T : BaseModel
        {
            // Sends no Params field, since Start skips a null Form.
            Request<T>(@interface, function, null, onCompleted, onProgressChange, onError);
        }

        /// <summary> Requestが終了した際に呼ばれるデリゲートを追加します
        /// <para>Function はメソッド(action)を示します。</para></summary>
        /// <param name="interface">Interface.</param>
        /// <param name="function">Function.</param>
        /// <param name="onCompleted">On completed.</param>
        public static void Request<T>(string @interface, string function, Action<T> onCompleted, Action<string> onError) where T : BaseModel
        {
            // Leaves the progress callback null, which ProgressCallback checks before calling.
            Request<T>( @interface, function, onCompleted, null, onError);
        }

        /// <summary> Requestが終了した際に呼ばれるデリゲートを追加します
        /// <para>Function は要素(export/builddata)を示します。</para></summary>
        /// <param name="interface">Interface.</param>
        /// <param name="function">Function.</param>
        /// <param name="onCompleted">On completed.</param>
        public static void Request<T>(string @interface, string function, Action<T> onCompleted) where T : BaseModel
        {
            // Without an error callback, invokeError's null check drops failures silently.
            Request<T>(@interface ,function, onCompleted, null);
        }

        /// <summary> Requestが終了した際に呼ばれるデリゲートを追加します
        /// <para>Function はメソッド(action)を示します。</para></summary>
        /// <param name="function">Function.</param>
        /// <param name="onCompleted">On completed.</param>
        public static void Request<C,T>(string function, object form, Action<T> onCompleted, Action<float> onProgressChange, Action<string> onError) where C : Communications.TextCommunication where T : BaseModel
        {
            TextCommunication communication = new GameObject().AddComponent<C>();
            communication.name = typeof(C).Name;
            communication.Interface = communication.GetType().Name;
            communication.Function = function;

            // With a null form, Form stays null and no Params field is sent.
            if (form != null)
            {
				Dictionary<string, string> formValues = new Dictionary<string, string>();
				// Only public fields are read; properties are not included.
				FieldInfo[] fields = form.GetType().GetFields();
				foreach (FieldInfo field in fields)
				{
					// Convert.ToString turns each value into text, with a null field becoming an
					// empty string. For example, a field Count = 3 becomes the pair ("Count",
					// "3").
					formValues.Add(field.Name, Convert.ToString(field.GetValue(form)));
				}
				communication.Form = formValues;
			}
			communication.ResultType = typeof(T);
			communication.OnProgressChanged = onProgressChange;
			communication.OnError = onError;
			communication.OnCompleted = a => {
				onCompleted((T)a);
			};
        }

        public static void Request(string @interface, string function, Dictionary<string, string> form, Action<string> onCompleted)
        {
            // Plain TextCommunication builds a TextRequest, so the reply is the raw body wrapped
            // in a TextModel. No result type, progress or error callback is set.
            TextCommunication communication = new GameObject().AddComponent<TextCommunication>();
            communication.name = @interface;
            communication.Interface = @interface;
            communication.Function = function;
            communication.Form = form;
            communication.OnCompleted = a =>
            {
                onCompleted(((TextModel)a).Response);
            };
        }
    }
}
