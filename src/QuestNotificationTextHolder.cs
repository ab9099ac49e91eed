using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class QuestNotificationTextHolder : MonoBehaviour
{
	// Animation tells this script did message complete animation?
	
	private QuestNotification questNotification;

	void Start ()
	{
		questNotification = transform.parent.GetComponent<QuestNotification>();
	}

	/// <summary>
	/// Called when the notice animation ends, so the parent no longer counts the message as on
	/// screen.
	/// </summary>
	public void AnimationCompleted ()
	{
		questNotification.messageOnScreen = false;
	}

}
