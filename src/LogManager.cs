/*
 * Posts log data as UTF-8 JSON bodies through WWW requests. A string passes through unchanged as
 * already-serialized JSON, and any other object is serialized with Newtonsoft. The coroutines
 * yield the request, so a caller running them with StartCoroutine resumes only after the request
 * finishes.
 */
namespace RallaLia.DiceBreaker
{
using Core;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class LogManager : Singleton<LogManager>
{
	private static string LOG_URL = "https://logs.example/log";
	private const string BATTLE_LOG_URL = "https://logs.example/battlelog";

	public void SendLog(object data)
	{
	}

	private IEnumerator SendObjectLogCoroutine(object data)
	{
		if (data is string)
		{
			return SendJsonStringLogCoroutine(data as string);
		}

		// IsoDateTimeConverter writes DateTime values as ISO 8601 strings.
		string json = JsonConvert.SerializeObject(data, Formatting.None, new Newtonsoft.Json.Converters.IsoDateTimeConverter());
		return SendJsonStringLogCoroutine(json);
	}

	private IEnumerator SendJsonStringLogCoroutine(string json)
	{
		string id = "666";
		var postData = Encoding.UTF8.GetBytes(json);

		// The id is URL-escaped and appended as a path segment, and the Content-Type header marks
		// the body as JSON.
		var req = new WWW(LOG_URL + "/" + WWW.EscapeURL(id), postData, new Dictionary<string, string>
		{
			{ "Content-Type", "application/json" }
		});
		yield return req;
	}

	public void SendBattleSummaryLog(BattleSummary summary)
	{
	}

	/// <summary>
	/// This is public and returns an IEnumerator, so a caller must run it with StartCoroutine for
	/// the request to be sent.
	/// </summary>
	public IEnumerator SendBattleSummaryLogCoroutine(BattleSummary summary)
	{
		var bodyData = JsonConvert.SerializeObject(summary, Formatting.None, new Newtonsoft.Json.Converters.IsoDateTimeConverter());
		var postData = Encoding.UTF8.GetBytes(bodyData);

		var req = new WWW(BATTLE_LOG_URL, postData, new Dictionary<string, string>
		{
			{ "Content-Type", "application/json" }
		});
		yield return req;
	}
}

}
