/*
 * Talks to the license server in two ways. Start re-checks a loaded license on a thread pool
 * thread by posting a hash of its key, while Submit runs activation on a BackgroundWorker: it
 * fetches a server time, sends a signed request carrying the key and disk identifier, and saves
 * and validates the returned license through LicenseStore. Each network step tries a primary URL
 * and then a fallback. Results reach callers only through the succeeded and failed events, whose
 * failure arguments carry a Gesture chosen by GetResultFor from the exception.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using App.Strings;

namespace Audio
{
	internal class LicenseClient
	{
		public void Start()
		{
			LicenseData license = LicenseStore.GetCurrentLicense();
			// With no loaded license there is nothing to check, so success is raised synchronously
			// on the calling thread.
			if (license == null)
			{
				this.RaiseSucceeded(new ResultEventArgs());
				return;
			}
			string str = CoreHelpers.HashString(license.GetLicenseKey());
            string separator = StringTable.Text544();
            // The hashed key is wrapped between two copies of the separator string and passed as
            // the work item state, which VerifyInBackground posts as the request body.
            string format = separator + str + separator;
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.VerifyInBackground), format);
		}

		private static void PostRequest(string url, string body)
		{
			// The response text is discarded; only an exception, such as the WebException
			// GetResponse throws for an error status, counts as failure.
			LicenseClient.ReadResponse(LicenseClient.CreateRequest(url, body, StringTable.Text470(), null));
		}

		public void Submit(LicenseKey key)
		{
			// A second Submit while one is running is dropped with a warning and raises neither
			// event, so a caller waiting on an event gets nothing for that call.
			if (this.worker.IsBusy)
			{
				Log.LogWarning(StringTable.Text545());
				return;
			}
			this.worker.RunWorkerAsync(key);
		}

		private void OnWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The worker captures the exception thrown in OnDoWork and it is mapped to a Gesture
			// here; with no failed subscriber the error is dropped.
			if (e.Error != null)
			{
				Gesture result = LicenseClient.GetResultFor(e.Error);
				if (this.failed != null)
				{
					EventHandler<ResultEventArgs> handler = this.failed;
					ResultEventArgs args = new ResultEventArgs();
					args.SetResult(result);
					handler(this, args);
					return;
				}
			}
			else if (this.succeeded != null)
			{
				this.succeeded(this, new ResultEventArgs());
			}
		}

		private void OnDoWork(object sender, DoWorkEventArgs e)
		{
			// The payload is built before the try, so an exception while reading the disk
			// identifier or formatting goes straight to OnWorkerCompleted without trying the
			// fallback URL.
			string str = LicenseClient.FormatKeyPayload(e.Argument as LicenseKey);
			try
			{
				LicenseClient.Activate(StringTable.Text546(), str);
			}
			catch (Exception)
			{
				try
				{
					// Any failure at the primary URL leads to one attempt at the fallback; only
					// the fallback's exception reaches OnWorkerCompleted.
					LicenseClient.Activate(StringTable.Text547(), str);
				}
				catch
				{
					throw;
				}
			}
		}

		private static void Activate(string url, string body)
		{
			// The separator text is stripped before Base64 decoding. The bytes are saved before
			// ValidateLicenseData runs, and its returned category is ignored, so only exceptions
			// from validation count as failure.
			byte[] data = Convert.FromBase64String(LicenseClient.RequestLicense(url, body).Replace(StringTable.Text544(), string.Empty));
			LicenseStore.SaveLicenseBytes(data);
			LicenseStore.ValidateLicenseData(data);
		}

		public static string FormatKeyPayload(LicenseKey key)
		{
			string serial = LicenseClient.GetSerialNumber();
			// Argument 0 is the key's normalized text through LicenseKey.ToString and argument 1
			// the Base64 disk identifier, which is empty when none could be read.
			return string.Format(CultureInfo.InvariantCulture, StringTable.Text548(), key, serial);
		}

		private static string GetSerialNumber()
		{
			DiskSerialReader reader = new DiskSerialReader();
			return reader.ReadSerialNumber();
		}

		private static string RequestLicense(string url, string body)
		{
			if (string.IsNullOrEmpty(url))
			{
				throw new ArgumentException(StringTable.Text549(), StringTable.Text550());
			}
			if (string.IsNullOrEmpty(body))
			{
				throw new ArgumentException(StringTable.Text551(), StringTable.Text552());
			}
			IWebProxy systemWebProxy = WebRequest.GetSystemWebProxy();
			string value;
			try
			{
				// A server time string is fetched first; its separator text is removed and it is
				// parsed below.
				value = new WebClient
				{
					Proxy = systemWebProxy
				}.DownloadString(StringTable.Text553());
				value = value.Replace(StringTable.Text544(), string.Empty);
			}
			catch (WebException)
			{
				ResultException error = new ResultException();
                error.SetResult(Gesture.JumpGesture);
				throw error;
			}
			DateTime dateTime = DateTime.Parse(value, CultureInfo.InvariantCulture).ToUniversalTime();
			// The server's UTC day must equal the machine's UTC day; if the server reports one day
			// and the machine's UTC date is the next, the request is refused with Kick before
			// anything is sent.
			if (DateTime.UtcNow.Date != dateTime.Date)
			{
				ResultException error = new ResultException();
                error.SetResult(Gesture.Kick);
				throw error;
			}
			// The server time is stored as both first and last date and also becomes the signed
			// timestamp of the request.
			LicenseStore.StoreDates(dateTime);
			return LicenseClient.ReadResponse(LicenseClient.CreateRequest(url, body, StringTable.Text470(), dateTime));
		}

		private static HttpWebRequest CreateRequest(string url, string body, string method = "POST", DateTime? dateTime = null)
		{
			// Without a supplied time the local UTC clock stamps the request.
			if (dateTime == null)
			{
				dateTime = DateTime.UtcNow;
			}
			string timestamp = dateTime.Value.ToString(StringTable.Text468(), CultureInfo.InvariantCulture);
			// The HMAC covers method, timestamp, URL and body concatenated in that order, so
			// changing any of them, or the timestamp format, changes the signature the server must
			// reproduce.
			string signature = CryptoHelper.ComputeHmac(StringTable.Text554(), method + timestamp + url + body);
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
			httpWebRequest.Proxy = WebRequest.GetSystemWebProxy();
			httpWebRequest.Timeout = 30000;
			httpWebRequest.Method = method;
			httpWebRequest.ContentType = StringTable.Text472();
			httpWebRequest.Headers.Add(StringTable.Text473(), timestamp);
			httpWebRequest.Headers.Add(StringTable.Text474(), string.Format(CultureInfo.InvariantCulture, StringTable.Text475(), StringTable.Text555(), signature));
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			httpWebRequest.ContentLength = (long)bytes.Length;
			// The body is written here, so the returned request only awaits GetResponse in
			// ReadResponse.
			using (Stream requestStream = httpWebRequest.GetRequestStream())
			{
				requestStream.Write(bytes, 0, bytes.Length);
			}
			return httpWebRequest;
		}

		private static string ReadResponse(HttpWebRequest httpWebRequest)
		{
			string result = string.Empty;
			using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
			{
				using (Stream responseStream = httpWebResponse.GetResponseStream())
				{
					using (StreamReader streamReader = new StreamReader(responseStream))
					{
						result = streamReader.ReadToEnd();
					}
				}
			}
			return result;
		}

		private static Gesture GetResultFor(Exception error)
		{
			// Exceptions carrying a Gesture keep it; HTTP 404, 409 and 410 map to fixed values;
			// every other error, including a WebException with no HTTP response, is logged and
			// becomes Stand.
			if (error is ResultException)
			{
				return (error as ResultException).GetResult();
			}
			if (error is WebException)
			{
				HttpWebResponse httpWebResponse = (error as WebException).Response as HttpWebResponse;
				if (httpWebResponse != null)
				{
					if (httpWebResponse.StatusCode == HttpStatusCode.NotFound)
					{
						return Gesture.Reach;
					}
					if (httpWebResponse.StatusCode == HttpStatusCode.Conflict)
					{
						return Gesture.SquatGesture;
					}
					if (httpWebResponse.StatusCode == HttpStatusCode.Gone)
					{
						return Gesture.Swing;
					}
				}
			}
			Log.LogError(error);
			return Gesture.Stand;
		}

		private void RaiseSucceeded(ResultEventArgs args)
		{
			// Copying the field first means a handler removed on another thread between the check
			// and the call cannot lead to invoking null.
			EventHandler<ResultEventArgs> eventHandler = this.succeeded;
			if (eventHandler != null)
			{
				eventHandler(this, args);
			}
		}

		private void RaiseFailed(ResultEventArgs args)
		{
			EventHandler<ResultEventArgs> eventHandler = this.failed;
			if (eventHandler != null)
			{
				eventHandler(this, args);
			}
		}

		private void VerifyInBackground(object state)
		{
			try
			{
				// Success here is raised on the thread pool thread, so handlers must not assume
				// the caller's thread.
				LicenseClient.PostRequest(StringTable.Text556(), (string)state);
				this.RaiseSucceeded(new ResultEventArgs());
			}
			catch (Exception)
			{
				try
				{
					LicenseClient.PostRequest(StringTable.Text557(), (string)state);
					this.RaiseSucceeded(new ResultEventArgs());
				}
				catch (Exception error)
				{
					// Only the fallback's exception decides the reported Gesture.
					Gesture result = LicenseClient.GetResultFor(error);
					ResultEventArgs args = new ResultEventArgs();
					args.SetResult(result);
					this.RaiseFailed(args);
				}
			}
		}

        private event EventHandler<ResultEventArgs> succeeded;

        private event EventHandler<ResultEventArgs> failed;

        /// <summary>
        /// Created in the constructor with OnDoWork and OnWorkerCompleted attached; its IsBusy flag
        /// gates Submit.
        /// </summary>
        private BackgroundWorker worker;

        public void AddSucceeded(EventHandler<ResultEventArgs> value)
        {
            EventHandler<ResultEventArgs> eventHandler = this.succeeded;
            EventHandler<ResultEventArgs> eventHandler2;
            // Lock-free add: the combined delegate is stored only if the field still holds the
            // value read, and the loop retries when another thread changed it in between; the
            // other three accessors follow the same pattern.
            do
            {
                eventHandler2 = eventHandler;
                eventHandler = Interlocked.CompareExchange<EventHandler<ResultEventArgs>>(ref this.succeeded, (EventHandler<ResultEventArgs>)Delegate.Combine(eventHandler2, value), eventHandler);
            }
            while (eventHandler != eventHandler2);
        }

        public void RemoveSucceeded(EventHandler<ResultEventArgs> value)
        {
            EventHandler<ResultEventArgs> eventHandler = this.succeeded;
            EventHandler<ResultEventArgs> eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                eventHandler = Interlocked.CompareExchange<EventHandler<ResultEventArgs>>(ref this.succeeded, (EventHandler<ResultEventArgs>)Delegate.Remove(eventHandler2, value), eventHandler);
            }
            while (eventHandler != eventHandler2);
        }

        public void AddFailed(EventHandler<ResultEventArgs> value)
        {
            EventHandler<ResultEventArgs> eventHandler = this.failed;
            EventHandler<ResultEventArgs> eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                eventHandler = Interlocked.CompareExchange<EventHandler<ResultEventArgs>>(ref this.failed, (EventHandler<ResultEventArgs>)Delegate.Combine(eventHandler2, value), eventHandler);
            }
            while (eventHandler != eventHandler2);
        }

        public void RemoveFailed(EventHandler<ResultEventArgs> value)
		{
			EventHandler<ResultEventArgs> eventHandler = this.failed;
			EventHandler<ResultEventArgs> eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				eventHandler = Interlocked.CompareExchange<EventHandler<ResultEventArgs>>(ref this.failed, (EventHandler<ResultEventArgs>)Delegate.Remove(eventHandler2, value), eventHandler);
			}
			while (eventHandler != eventHandler2);
		}

        public LicenseClient()
		{
			this.worker = new BackgroundWorker();
			this.worker.DoWork += new DoWorkEventHandler(this.OnDoWork);
			this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnWorkerCompleted);
		}

	}
}
