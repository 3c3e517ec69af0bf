/*
 * Base panel controller that activates itself on OnOpen and deactivates on OnHide; subclasses may
 * override both.
 */
using UnityEngine;

public class SceneCtrl : UIBase
{
    public string mSceneName;

    public SceneCtrl()
    {
        // Uses the runtime type, so each subclass gets its own name.
        mSceneName = GetType().ToString();
    }

	void Start ()
    {
	}
	
	void Update ()
    {
	}

    public virtual void OnOpen(object[] showParams = null)
    {
        gameObject.SetActive(true);
    }

    public virtual void OnHide()
    {
        gameObject.SetActive(false);
    }

}
