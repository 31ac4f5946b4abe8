/*
 * Base for interaction zones. Any collider entering shows the UI prompt bound to this object, and
 * leaving hides it. Subclasses override doThis to define the action.
 */
using UnityEngine;

public class DoitMainScr : MonoBehaviour {

	private void OnTriggerEnter2D(Collider2D other)
	{
        GameUIScr.instance.showDoit(this);
	}
	private void OnTriggerExit2D(Collider2D other)
	{
        GameUIScr.instance.hideDoit();
	}

	public virtual void doThis ()
	{
		
	}
}
