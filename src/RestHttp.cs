/*
 * Builds server request addresses by appending fixed paths to one base address.
 */
using UnityEngine;

public class RestHttp : MonoBehaviour {

	public RestHttp() { }

	void Start () {}

	void Update () { }

	private static string baseURL = "http://www.cardserver.example:89/";

	public static string serverURL() {
		return baseURL;
	}

	public static string activateProductPostURL() {
		return baseURL + "products/activateProduct";
	}

	public static string activateProductURL(string deviceId) {
		return baseURL + "products/activateProduct?id=" + deviceId;
	}

	public static string verifyPublicEncryption(string encrypted) {
		// Base64 output can contain '+', '/' and '=', which must be escaped to survive as a query
		// value.
		encrypted = WWW.EscapeURL (encrypted);
		return baseURL + "Products/PublicDecrypt?data=" + encrypted;
	}
}
