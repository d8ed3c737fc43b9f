using System.Collections.Generic;
using Prime31;

/// <summary>
/// A server's answer: its data and the token the server signed that data with.
/// </summary>
public class ServerResponse
{
	public Dictionary<string, object> data;

	public string token;

	/// <summary>
	/// The data is encoded again, so the check holds when the server signed the same compact JSON.
	/// </summary>
	public bool CheckToken (string signature)
	{
		return token == Custom.GetHashSha256 (Json.encode (data) + signature);
	} // end public bool
} // end public class
