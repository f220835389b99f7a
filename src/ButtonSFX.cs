/*
 * Plays a highlight sound whenever the pointer enters any listed button. At Start it adds an
 * EventTrigger with a PointerEnter entry to each button and routes every entry to one shared
 * AudioSource created on this object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonSFX : MonoBehaviour
{

	public List<Button> buttons;
	private AudioSource source;
	public AudioClip highlightSound;

	// Start is called before the first frame update
	void Start()
	{
		source = gameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
		foreach (Button button in buttons)
		{
			EventTrigger trigger = button.gameObject.AddComponent<EventTrigger>();
			var pointerEnter = new EventTrigger.Entry { eventID = EventTriggerType.PointerEnter };
			// The cast is needed because EventTrigger callbacks receive BaseEventData.
			pointerEnter.callback.AddListener((data) =>OnPointerEnter((PointerEventData)data));
			trigger.triggers.Add(pointerEnter);
        }
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		source.PlayOneShot(highlightSound);
    }
}
