using System;
using System.Security.Cryptography;
using System.Text;

namespace CyroRo.Apps {

	/// <summary>
	/// Product-independent Feedback message.
	/// </summary>
	public sealed class FeedbackRecord {
		//Note: do not document anything.
		public String Title { get; set; }

		//Note: do not document anything.
		public String Email { get; set; }
		
		//Note: do not document anything.
		public String Body { get; set; }
		
		//Note: do not document anything.
		public String CheckSum { get; set; }

		/// <summary>
		/// The three fields are concatenated without separators, so moving text between Title and
		/// Email gives the same checksum; null fields count as empty.
		/// </summary>
		internal void CalcChecksum() {
			Byte[] all = Encoding.UTF8.GetBytes(this.Title + this.Email + this.Body);
			using (MD5 md5 = MD5.Create()) {
				this.CheckSum = Convert.ToBase64String(md5.ComputeHash(all));
			}
		}
	}
}
