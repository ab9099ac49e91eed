// Stand-in for the mail plug-ins: MailChimpCore (the MailChimp list sign-up) and MailUtils with its
// SendResult (MailChimp is not reached from here; this is not the real service). Subscribing
// contacts nothing and reports an error; getMD5 computes the real hash.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

public class MailChimpCore
{
	private static MailChimpCore instance;

	public string apiKey;
	public string listId;
	public string dataCenter;
	public string groupValue;
	public string groupingsName;

	/// <summary>True once a request has failed.</summary>
	public bool isErrored;

	public static MailChimpCore Instance()
	{
		if (instance == null)
		{
			instance = new MailChimpCore();
		}
		return instance;
	}

	/// <summary>MailChimp is not reached from here: the sign-up fails with an empty response, which has no error code.</summary>
	public void Subscribe(string firstName, string lastName, string email, Action<XmlDocument> callback)
	{
		isErrored = true;
		if (callback != null)
		{
			callback(new XmlDocument());
		}
	}
}

public enum SendResult
{
	SUCCESSFUL,
	INVALID_EMAIL,
	CAPTCHA_NOT_MATCH,
	FIELDS_EMPTY,
	OTHER,
}

public static class MailUtils
{
	/// <summary>The MD5 hash of the text's UTF-8 bytes, as lower-case hex.</summary>
	public static string getMD5(string text)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
		StringBuilder result = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash)
		{
			result.Append(b.ToString("x2"));
		}
		return result.ToString();
	}
}
