using System.Collections.Generic;

/// <summary>
/// Fixed texts: the servers' error answers with their message keys, and the choice lists.
/// </summary>
public static class Strings
{
	// A server answers one of these as its whole body when a request fails.
	public static List<string> serverErrors = new List<string> { "HATALI_TOKEN", "EKSIK_VERI", "SUNUCU_HATASI" };

	// The message key of each server error, in the same order.
	private static readonly string[] serverErrorMsgs = { "server_error_token_msg", "server_error_data_msg", "server_error_msg" };

	public static List<string> countryList = new List<string> { "Brazil", "France", "Germany", "India", "Italy", "Japan", "Russia", "Spain", "Turkey", "United Kingdom", "United States" };

	public static string[] genderList = { "Male", "Female" };

	public static string GetServerErrorMsg (string error)
	{
		return serverErrorMsgs[serverErrors.IndexOf (error)];
	} // end public string
} // end public class
