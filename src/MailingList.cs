/*
 * Subscribes an address typed into a UI field through the MailChimpCore singleton and reports each
 * stage through a timed alert text. Each alert re-shows the form after three seconds, then runs
 * its optional callback.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MailingList : MonoBehaviour
{
	public string loadLevelOnSuccess = "";

	public string apiKey;

	public string listId;

	public string dataCenter;

	public string groupingsName;

	public string groupValue;

	private Text infoText;

	public InputField emailText;

	private GameObject form;

	public bool isDrawn;

	public bool isShowingAlert;

	void Awake()
	{

	}

	bool Validate()
	{
		// Passes only when an @ appears after the first character: "a@b" passes, while "@b" and an
		// empty field fail.
		bool result = false;
		if(emailText.text.IndexOf("@") > 0)
		{
			result = true;
		}
		return result;
	}

	IEnumerator Alert(string message, Callback cb)
	{
		// The message goes to the object named InfoTextText. After 3 s the form is shown again
		// before cb runs, so a callback can override that.
		GameObject.Find("InfoTextText").GetComponent<Text>().text = message;
		yield return new WaitForSeconds(3f);
		isShowingAlert = false;
		isDrawn = true;
		form.SetActive(true);
		if(cb != null)
		{
			cb();
		}
	}

	public void SignUp()
	{
		if(Validate())
		{
			StartCoroutine(Alert("Sit Tight", null));
			// This component's list settings are copied onto the shared instance before Subscribe,
			// and the first two arguments are passed empty.
			MailChimpCore mc = MailChimpCore.Instance();
			mc.apiKey = apiKey;
			mc.listId = listId;
			mc.dataCenter = dataCenter;
			mc.groupValue = groupValue;
			mc.groupingsName = groupingsName;
			mc.Subscribe("", "", emailText.text, delegate(XmlDocument doc)
			{
				if(mc.isErrored)
				{
					// Only the first code element is read. Code 214 gets the already-registered
					// message; any other code, or none (left at 0), gets the generic failure.
					XmlNodeList errorNodes = doc.GetElementsByTagName("code");
					int errorCode = 0;
					if(errorNodes.Count > 0)
					{
						errorCode = int.Parse(errorNodes[0].InnerText);
					}
					switch(errorCode)
					{
						case 214:
							StartCoroutine(Alert("According to our records, you're already registered. Kickass.", null));
							break;
						default:
							StartCoroutine(Alert("There was a problem with your submission, try again later.", null));
							break;
					}
					return;
				}

				isDrawn = false;
				form.SetActive(false);
				StartCoroutine(Alert("You are awesome (and good looking.) We'll be in touch."
								  , delegate
								  {
										// This runs after Alert has already re-shown the form, so
										// when there is no scene to load it hides the form again.
										if(loadLevelOnSuccess == "")
										{
											isDrawn = false;
											form.SetActive(false);
										}
										else
										{
											SceneManager.LoadScene(loadLevelOnSuccess);
										}

								   })
				);
			});
		}
		else
		{
			StartCoroutine(Alert("Please enter a valid email address.", null));
		}

	}

	public delegate void Callback();

}
