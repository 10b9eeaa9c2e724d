// Stand-in for the EZ GUI library, not the library itself: a small working replacement with the
// controls, panel transitions and scale animations the game's scripts call. Animations and
// transitions run on real (unscaled) frame time, so they go on while Time.timeScale is 0.
using UnityEngine;

public delegate void EZValueChangedDelegate (IUIObject obj);

public interface IUIObject {
	string name { get; }
	GameObject gameObject { get; }
}

public class UIButton : MonoBehaviour, IUIObject {
	EZValueChangedDelegate changed;

	public void SetValueChangedDelegate (EZValueChangedDelegate del) {
		changed = del;
	}

	/// <summary>A press of the control: calls its delegate with it.</summary>
	internal virtual void Press () {
		if (changed != null)
			changed (this);
	}
}

public class UIStateToggleBtn : UIButton {
	internal int state;

	public void SetToggleState (int s, bool suppressTransition) {
		state = s;
	}

	/// <summary>Steps the state 0 -> 1 -> 0, then calls the delegate.</summary>
	internal override void Press () {
		state = state == 0 ? 1 : 0;
		base.Press ();
	}
}

public class SpriteText : MonoBehaviour {
	public string Text;
}

public class UIPanelManager {
	public enum SHOW_MODE {
		BringInForward,
		BringInBack,
		DismissForward,
		DismissBack,
	}
}

public class UIPanel : MonoBehaviour {
	/// <summary>Where each SHOW_MODE's transition ends, set by the scene.</summary>
	internal Vector3[] targets = new Vector3[4];
	System.Func<float, bool> transition;

	public void BringIn () {
		StartTransition (UIPanelManager.SHOW_MODE.BringInForward);
	}

	public void Dismiss () {
		StartTransition (UIPanelManager.SHOW_MODE.DismissForward);
	}

	/// <summary>Moves the panel from where it is to the mode's target over 0.5 s, easing out.</summary>
	public void StartTransition (UIPanelManager.SHOW_MODE mode) {
		Vector3 from = transform.localPosition, to = targets[(int)mode];
		float elapsed = 0;
		System.Func<float, bool> step = null;
		step = dt => {
			if (transition != step)
				return false;
			elapsed += dt;
			float p = Mathf.Clamp (elapsed / 0.5f, 0, 1);
			float e = 1 - (1 - p) * (1 - p);
			transform.localPosition = p >= 1 ? to : new Vector3 (from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
			return p < 1;
		};
		transition = step;
		Engine.tweens.Add (step);
	}
}

public class EZAnimation {
	public enum ANIM_MODE {
		FromTo,
	}

	public delegate float Interpolator (float time, float start, float delta, float duration);

	public delegate void CompletionDelegate (EZAnimation anim);

	/// <summary>Backs out a little, moves, and overshoots a little before it settles.</summary>
	public static float backInOut (float time, float start, float delta, float duration) {
		float s = 1.70158f * 1.525f;
		time /= duration / 2;
		if (time < 1)
			return delta / 2 * (time * time * ((s + 1) * time - s)) + start;
		time -= 2;
		return delta / 2 * (time * time * ((s + 1) * time + s) + 2) + start;
	}
}

public class AnimateScale : EZAnimation {
	/// <summary>Scales obj from begin to dest over duration after delay, then calls endDelegate.</summary>
	public static AnimateScale Do (GameObject obj, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp,
	                               float duration, float delay, CompletionDelegate startDelegate, CompletionDelegate endDelegate) {
		AnimateScale anim = new AnimateScale ();
		float elapsed = -delay;
		Engine.tweens.Add (dt => {
			if (elapsed < 0 && elapsed + dt >= 0 && startDelegate != null)
				startDelegate (anim);
			elapsed += dt;
			if (elapsed < 0)
				return true;
			float t = Mathf.Clamp (elapsed, 0, duration);
			obj.transform.localScale = new Vector3 (interp (t, begin.x, dest.x - begin.x, duration),
			                                        interp (t, begin.y, dest.y - begin.y, duration),
			                                        interp (t, begin.z, dest.z - begin.z, duration));
			if (elapsed < duration)
				return true;
			obj.transform.localScale = dest;
			if (endDelegate != null)
				endDelegate (anim);
			return false;
		});
		return anim;
	}
}
