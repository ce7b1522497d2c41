using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A class used to talk with javascript side.
/// </summary>
/// <remarks>
/// Pass the url scheme (like "uniwebview://test?id=100&name=Tom") to UniWebView object by UniWebView.OnMessageReceived event.
/// With this message object, you will be able to access 3 parts of url scheme.
/// - scheme (like "uniwebview")
/// - path (like "/test")
/// - args (like Dictionary {{"id":"100"}, {"name":"Tom"}})
/// </remarks>
public struct UniWebViewMessage {
	
	/// <summary>
	/// Get the raw message received from JavaScript.
	/// </summary>
	public string rawMessage { get; private set; }
	
	/// <summary>
	/// Get the scheme part of url scheme message string.
	/// </summary>
	public string scheme { get; private set; }
	
	/// <summary>
	/// Get the path part of url scheme message string.
	/// </summary>
	public string path { get; private set; }
	
	/// <summary>
	/// Get the args part of url scheme message string.
	/// </summary>
	/// <remarks>
	/// The args part is presented in a Dictionary object. It contains all the trailing string behind the "?" in url scheme message string.
	/// A message like "uniwebview://test?id=100&name=Tom" will have its args part with a value {{"id":"100"}, {"name":"Tom"}}.
	/// </remarks>
	public Dictionary<string, string> args { get; private set; }
	
	/// <summary>
	/// Get the raw args part of url scheme message string.
	/// </summary>
	/// <remarks>
	/// Contains all the trailing string behind the "?" in url scheme message string. 
	/// This is the raw data of original message. The value of arg could be escaped if it is a raw string.
	/// Please use UniWebViewMessage.args to access the unescaped, parsed property value.
	/// </remarks>
	public string args_string {get; private set; }
	
	/// <summary>
	/// Construct the message object from a raw url scheme string.
	/// </summary>
	/// <param name="rawMessage">A string presenting the url scheme.</param>
	public UniWebViewMessage(string rawMessage) {
		this.rawMessage = rawMessage;
		// rawMessage must not be null. Input without "://" leaves scheme, path, args and
		// args_string null.
		string[] frags = rawMessage.Split(new string[] {"://"}, System.StringSplitOptions.None);
		if (frags.Length >= 2) {
			scheme = frags[0];
			
			string rest = string.Empty;
			for (int i = 1; i < frags.Length; i++) {
				rest += frags[i];
			}
			
			string[] subFrags = rest.Split('?');
			
			
			path = subFrags[0];
			// args is created whenever a scheme is found, so it is empty rather than null when
			// there is no '?'. args_string then stays null.
			args = new Dictionary<string, string>();
			if (subFrags.Length > 1) {
				// Taken from the raw string after the first '?', so it stays escaped and keeps any
				// text after a second '?', which args ignores.
				args_string = rawMessage.Substring(rawMessage.IndexOf('?') + 1);
				
				foreach (string s in subFrags[1].Split('&')) {
					string[] keyvalue = s.Split('=');
					// Pairs without '=' are skipped, and a repeated key keeps its last value. Only
					// values are unescaped; keys are kept as sent.
					if (keyvalue.Length > 1) {
						args[keyvalue[0]] = WWW.UnEscapeURL(keyvalue[1]);
					}
				}
			}

		} else {
			Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
		}
	}
}
