using System.Collections.Generic;
using Prime31;

/// <summary>
/// The fields posted to the game's servers: sent as their JSON text (GetForm) with a token, the
/// SHA-256 of that text followed by the signature.
/// </summary>
public class ServerForm
{
	private readonly Dictionary<string, object> fields = new Dictionary<string, object>();

	public void AddField (string key, object value)
	{
		fields[key] = value;
	} // end public void

	public string GetForm ()
	{
		return Json.encode (fields);
	} // end public string

	public string GetToken (string signature)
	{
		return Custom.GetHashSha256 (GetForm () + signature);
	} // end public string
} // end public class
