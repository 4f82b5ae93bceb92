/*
 * Wraps the raw response body in a TextModel. Its Errors and Maintenance lists stay empty, so
 * TextCommunication treats every delivered body as success.
 */
using UnityEngine;

namespace Communications
{
    public class TextRequest : RequestBase
    {
        protected override void OnRequestCompleted(WWW www)
        {
            if (OnCompleted != null)
            {
                TextModel model = new TextModel();
                model.Response = www.text;
                OnCompleted(www, model);
            }
        }
    }
}
