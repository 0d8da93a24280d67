/*
 * Performs one asynchronous GET against a URL built from the root base address and reports the
 * outcome through OnAsynchHttpResponse. The handler receives (false, message) when the request
 * throws, (false, status description) for a status other than 200, and (true, body) otherwise.
 * Execute starts the request, and the private callback finishes it on whatever thread the
 * asynchronous operation completes on.
 */
using System;
using System.IO;
using System.Net;

namespace Wish.Utility
{
    public class AsynchHttpClient
    {
        private HttpWebRequest mRequest;
        private string mRequestUrl = string.Empty;
        public AsynchHttpClient(string relativeUrl)
        {
            mRequestUrl = HttpClientUtils.BuildRemoteUrl(relativeUrl, true);
        }
        public event AsynchHttpResponseHandler OnAsynchHttpResponse;
        public void Execute()
        {
            mRequest = (HttpWebRequest)HttpWebRequest.Create(mRequestUrl);
            // mRequest is kept in a field so the callback can end it; calling Execute again before
            // the callback runs replaces it.
            mRequest.BeginGetResponse(new AsyncCallback(GetResponseCallback), null);
        }

        private void GetResponseCallback(IAsyncResult ar)
        {
            HttpWebResponse res = null;
            try
            {
                res = (HttpWebResponse)mRequest.EndGetResponse(ar);
            }
            catch(Exception ex)
            {
                if (OnAsynchHttpResponse != null)
                    OnAsynchHttpResponse(false, ex.Message);
                return;
            }
            if(res.StatusCode!= HttpStatusCode.OK)
            {
                if (OnAsynchHttpResponse != null)
                    OnAsynchHttpResponse(false, res.StatusDescription);
                res.Close();
                return;
            }
            using (StreamReader reader = new StreamReader(res.GetResponseStream()))
            {
                string t_result = reader.ReadToEnd();
                if (OnAsynchHttpResponse != null)
                    OnAsynchHttpResponse(true, t_result);
            }
        }
    }
}
