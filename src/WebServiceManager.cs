using UnityEngine;
using System;
using System.Net.Http;

/// <summary>
/// The game's web service keeps the online users and their totals. Each call is a plain HTTP GET
/// to serviceUrl with its values as escaped query parameters.
/// </summary>
public class WebServiceManager:Singleton<WebServiceManager>
{
	public string serviceUrl="http://localhost:5080/";
	static readonly HttpClient client=new HttpClient { Timeout=TimeSpan.FromSeconds(3) };

	protected WebServiceManager ()
	{
	}

	public bool IsInternetConnection ()
	{
		return Call("ping")!=null;
	}

	public void AddUser (string name,string uniqeId,int score)
	{
		Call("addUser","name",name,"uniqeId",uniqeId,"score",score.ToString());
	}

	public void RemoveUser (string name,string uniqeId)
	{
		Call("removeUser","name",name,"uniqeId",uniqeId);
	}

	public void UpdateScore (string name,string uniqeId,int score)
	{
		Call("updateScore","name",name,"uniqeId",uniqeId,"score",score.ToString());
	}

	public string GetMyRank (string name,string uniqeId)
	{
		return Call("getMyRank","name",name,"uniqeId",uniqeId);
	}

	/// <summary>
	/// The answer's text, or null when the service does not answer or refuses.
	/// </summary>
	string Call (string method,params string[] parameters)
	{
		string query=string.Empty;
		for(int i=0;i<parameters.Length;i+=2) {
			query+=(i==0 ? "?" : "&")+parameters[i]+"="+Uri.EscapeDataString(parameters[i+1]);
		}
		try {
			HttpResponseMessage response=client.GetAsync(serviceUrl+method+query).Result;
			return response.IsSuccessStatusCode ? response.Content.ReadAsStringAsync().Result : null;
		} catch(AggregateException e) {
			Debug.LogWarning("The web service does not answer: "+e.InnerException.Message);
			return null;
		}
	}
}
