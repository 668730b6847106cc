/*
 * Wraps BouncyCastle RSA with PKCS#1 v1.5 padding to encrypt or decrypt a single block with a key
 * read from PEM text. Encryption takes UTF-8 clear text and returns Base64; decryption takes
 * Base64 and returns UTF-8 text. Each method builds its own engine, so calls share no state.
 * Public-key PEM text is read as a single key parameter, private-key PEM as a key pair whose
 * private half is used.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.OpenSsl;

namespace PritaDex{
	public static class RSA {
		public static string EncryptedBase64WithPublicPem (string clearText, string pemPublicKey) {
			byte[] clearBytes = Encoding.UTF8.GetBytes (clearText);

			// A fresh padded engine per call; it is initialised inside the using block, once the
			// key has been parsed.
			var f = new Org.BouncyCastle.Crypto.Encodings.Pkcs1Encoding (new Org.BouncyCastle.Crypto.Engines.RsaEngine ());

			using (var tr = new StringReader(pemPublicKey)){
				var pr = new Org.BouncyCastle.OpenSsl.PemReader(tr);
				Org.BouncyCastle.Crypto.AsymmetricKeyParameter keyPair = (Org.BouncyCastle.Crypto.AsymmetricKeyParameter)pr.ReadObject();
				f.Init(true, keyPair);	// true means encrypt; false means decrypt;
			}
			// ProcessBlock handles one block only: with PKCS#1 padding a 2048-bit key accepts at
			// most 256 - 11 = 245 bytes of UTF-8 input, and longer text throws.
			string encrypted = Convert.ToBase64String (f.ProcessBlock(clearBytes, 0, clearBytes.Length));
			return encrypted;
		}

		public static string EncryptedBase64WithPrivatePem (string clearText, string pemPrivateKey) {
			byte[] clearBytes = Encoding.UTF8.GetBytes (clearText);

			var f = new Org.BouncyCastle.Crypto.Encodings.Pkcs1Encoding (new Org.BouncyCastle.Crypto.Engines.RsaEngine ());
			using (var tr = new StringReader(pemPrivateKey)){
				var pr = new Org.BouncyCastle.OpenSsl.PemReader(tr);
				// The cast assumes the PEM holds a full key pair; other PEM content fails with an
				// invalid cast.
				var keyPair = (Org.BouncyCastle.Crypto.AsymmetricCipherKeyPair)pr.ReadObject();
				f.Init(true, keyPair.Private);	// true means encrypt; false means decrypt;
			}

			string encrypted = Convert.ToBase64String (f.ProcessBlock(clearBytes, 0, clearBytes.Length));
			return encrypted;
		}

		public static string DecryptedWithPrivatePem (string base64Input, string pemPrivateKey) {
			// Input must be valid Base64; FromBase64String throws otherwise.
			byte[] cipherText = Convert.FromBase64String (base64Input);

			var f = new Org.BouncyCastle.Crypto.Encodings.Pkcs1Encoding (new Org.BouncyCastle.Crypto.Engines.RsaEngine ());

			Org.BouncyCastle.Crypto.AsymmetricCipherKeyPair keyPair;
			using (var tr = new StringReader(pemPrivateKey)){
				var pr = new Org.BouncyCastle.OpenSsl.PemReader(tr);
				keyPair = (Org.BouncyCastle.Crypto.AsymmetricCipherKeyPair)pr.ReadObject();
				f.Init(false, keyPair.Private);
			}

			// Padding is checked and stripped during ProcessBlock, so a wrong key or damaged data
			// throws instead of returning text.
			string result = Encoding.UTF8.GetString (f.ProcessBlock(cipherText, 0, cipherText.Length));
			return result;
		}

		public static string DecryptedWithPublicPem (string base64Input, string pemPublicKey) {
			byte[] cipherText = Convert.FromBase64String (base64Input);
			var f = new Org.BouncyCastle.Crypto.Encodings.Pkcs1Encoding (new Org.BouncyCastle.Crypto.Engines.RsaEngine ());

			using (var tr = new StringReader(pemPublicKey)){
				var pr = new Org.BouncyCastle.OpenSsl.PemReader(tr);
				Org.BouncyCastle.Crypto.AsymmetricKeyParameter keyPair = (Org.BouncyCastle.Crypto.AsymmetricKeyParameter)pr.ReadObject();
				// Reverses EncryptedBase64WithPrivatePem using the matching public key.
				f.Init(false, keyPair);	// true means encrypt; false means decrypt;
			}
			string result = Encoding.UTF8.GetString (f.ProcessBlock(cipherText, 0, cipherText.Length));
			return result;
		}
	}
}
