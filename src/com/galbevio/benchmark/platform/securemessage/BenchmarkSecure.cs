using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;

namespace com.galbevio.benchmark.platform.securemessage
{
	public class BenchmarkSecure
	{

		public BenchmarkSecure ()
		{
		}

		/// <summary>
		/// Secures a message of about 4 KB of text and opens it again until 2000 ms have passed and
		/// returns messages per second: each message is encrypted with AES and signed with
		/// HMACSHA256, then its signature is verified and it is decrypted. A signature or text that
		/// differs, or any exception, yields 0.
		/// </summary>
		public double doTest()
		{
			try {
				StringBuilder builder = new StringBuilder ();
				for (int i = 0; i < 64; i++) {
					builder.Append ("Message " + i + ": meet at the north gate at nine, bring the key.\n");
				}
				string text = builder.ToString ();
				byte[] message = Encoding.UTF8.GetBytes (text);

				double time_limit = 2000;
				double t;
				int count = 0;

				using (Aes aes = Aes.Create ())
				using (HMACSHA256 hmac = new HMACSHA256 ()) {
					Stopwatch countTimer = new Stopwatch();
				
					countTimer.Start();
					do {
						aes.GenerateIV ();
						byte[] cipher;
						using (ICryptoTransform encryptor = aes.CreateEncryptor ()) {
							cipher = encryptor.TransformFinalBlock (message, 0, message.Length);
						}
						byte[] signature = hmac.ComputeHash (cipher);
						if (!CryptographicOperations.FixedTimeEquals (hmac.ComputeHash (cipher), signature)) {
							return 0;
						}
						byte[] plain;
						using (ICryptoTransform decryptor = aes.CreateDecryptor ()) {
							plain = decryptor.TransformFinalBlock (cipher, 0, cipher.Length);
						}
						if (Encoding.UTF8.GetString (plain) != text) {
							return 0;
						}
						t = (double)countTimer.ElapsedTicks / Stopwatch.Frequency * 1000;
						count++;
					
					} while (t < time_limit);
				}
				return count * (1000) / t;
			} catch (System.Exception) {
			}
			return 0;
		}
		
	}
}
