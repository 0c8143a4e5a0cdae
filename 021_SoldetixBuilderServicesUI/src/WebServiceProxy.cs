using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Soldetix.Builder.ServicesUI
{
	/// <summary>
	/// Calls a web service with JSON.
	/// </summary>
	public class WebServiceProxy
	{
		/// <summary>
		/// Posts the public properties of payload as a JSON object to url and returns the response
		/// text. A network or HTTP error is thrown as a WebException.
		/// </summary>
		public string PostJson(string url, object payload)
		{
			string json;
			using (MemoryStream stream = new MemoryStream())
			{
				new DataContractJsonSerializer(payload.GetType()).WriteObject(stream, payload);
				json = Encoding.UTF8.GetString(stream.ToArray());
			}

			using (WebClient client = new WebClient())
			{
				client.Encoding = Encoding.UTF8;
				client.Headers[HttpRequestHeader.ContentType] = "application/json";
				return client.UploadString(url, json);
			}
		}
	}
}
