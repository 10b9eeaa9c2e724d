// Stand-in for the China Mobile billing plug-in (CmBillingAndroid), not the service: it answers
// every request unpaid ("INDEX|2") through SendMessage to the named object and method. Only a
// test's own call sets AnswerPaid, for a paid answer ("INDEX|1").
using UnityEngine;

public class CmBillingAndroid {
	public static readonly CmBillingAndroid Instance = new CmBillingAndroid ();
	internal static bool AnswerPaid;

	public void InitializeApp () {
	}

	/// <summary>The phone's music setting.</summary>
	public bool IsMusicEnabled () {
		return true;
	}

	public void ExitWithUI () {
		Application.Quit ();
	}

	public void DoBilling (bool repeated, bool useSms, string index, string cpparam, string objectName, string method) {
		string answer = index + (AnswerPaid ? "|1" : "|2");
		Debug.Log ("billing: request " + index + ", answer " + answer);
		GameObject.Find (objectName).SendMessage (method, answer);
	}
}
