/*
 * Sends a label's text to a web form as one GET request; when it went through, shows a
 * confirmation for four seconds, then restores the placeholder, and when it failed, keeps the
 * text. sendable is cleared on click and set again only when the send finishes or input is
 * rejected, so clicks during a send are ignored.
 */
using UnityEngine;
using System.Collections;

public class SendFeedback : MonoBehaviour 
{
	public UILabel inputText;
	public bool sendable = true;
	
	void OnClick()
	{
		if(sendable){
			sendable = false;
			// The label's own placeholder and status texts count as empty and are never sent.
			if(inputText.text != "Type here..." && inputText.text != string.Empty && inputText.text != "Please type something..." && inputText.text != "Feedback sent!"){
				StartCoroutine(SendFeedbackMessage(inputText.text));
			}
			else{
				inputText.text = "Please type something...";
				sendable = true;
			}
		}	
	}
	
	IEnumerator SendFeedbackMessage(string feedback)
	{
		// Spaces become hyphens before escaping, so hello world is sent as hello-world.
		feedback = feedback.Replace(" ", "-");
		Debug.Log("Feedback : " + feedback);
		WWW www = new WWW("http://www.brivirel.example/process-submission.php?object=&image=&text=&book=&email=&message=" + WWW.EscapeURL(feedback));
		yield return www;  
		bool failed = www.error != null;
		if (failed) Debug.Log(www.error);
		www.Dispose();
		if (failed)
		{
			sendable = true;
			yield break;
		}
		inputText.text = "Feedback sent!";
		yield return new WaitForSeconds(4f);
		sendable = true;
		inputText.text = "Type here...";
	}
}
