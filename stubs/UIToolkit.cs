// Stand-in for the UIToolkit sprite UI library: no renderer and no touch screen. It keeps the
// buttons, state buttons and sliders in creation order, each with its alpha, disabled and the image
// it shows; Tap and Drag deliver the player's touches by image.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIToolkit : MonoBehaviour
{
	public static List<UISprite> sprites = new List<UISprite>();
	
	// Touches the newest button that shows the image and is not disabled.
	public static bool Tap(string image)
	{
		UIButton button = sprites.FindLast(sprite => sprite.image == image && !sprite.disabled) as UIButton;
		if (button == null)
		{
			return false;
		}
		button.touch();
		return true;
	}
	
	// Drags the newest slider whose knob shows the image and is not disabled to the value.
	public static bool Drag(string image, float value)
	{
		UISlider slider = sprites.FindLast(sprite => sprite.image == image && !sprite.disabled) as UISlider;
		if (slider == null)
		{
			return false;
		}
		slider.drag(value);
		return true;
	}
	
	// The sprites go with the toolkit when the scene is left.
	void OnDisable()
	{
		sprites.Clear();
	}
}

public class UITextInstance
{
}

public struct UIEdgeOffsets
{
	public UIEdgeOffsets(int offset)
	{
	}
	
	public UIEdgeOffsets(int left, int right, int top, int bottom)
	{
	}
}

public enum UISliderLayout
{
	Vertical,
	Horizontal
}

public static class Easing
{
	public static class Linear
	{
		public static float easeIn(float t)
		{
			return t;
		}
		
		public static float easeOut(float t)
		{
			return t;
		}
	}
}

// There is no renderer, so an animation is over as soon as it starts.
public class UIAnimation
{
	public IEnumerator chain()
	{
		yield break;
	}
}

public class UISprite
{
	public string image;
	public float alpha = 1;
	public bool disabled = false;
	public Vector3 scale;
	public UIEdgeOffsets highlightedTouchOffsets;
	
	public UISprite(string image)
	{
		this.image = image;
		UIToolkit.sprites.Add(this);
	}
	
	public UIAnimation alphaTo(float duration, float target, Func<float, float> ease)
	{
		// Alpha takes the target at once, and duration and ease are ignored. UIToolkit fades it
		// over the duration.
		alpha = target;
		return new UIAnimation();
	}
	
	public UIAnimation alphaFromTo(float duration, float start, float target, Func<float, float> ease)
	{
		return alphaTo(duration, target, ease);
	}
	
	// A destroyed sprite leaves the toolkit: it no longer shows or takes touches.
	public void destroy()
	{
		UIToolkit.sprites.Remove(this);
	}
	
	public void positionFromTop(float percentFromTop, float percentFromLeft = 0)
	{
	}
	
	public void positionFromTopLeft(float percentFromTop, float percentFromLeft)
	{
	}
	
	public void positionFromTopRight(float percentFromTop, float percentFromRight)
	{
	}
	
	public void positionFromBottomLeft(float percentFromBottom, float percentFromLeft)
	{
	}
	
	public void positionFromBottomRight(float percentFromBottom, float percentFromRight)
	{
	}
	
	public void positionFromCenter(float percentFromTop, float percentFromLeft)
	{
	}
}

public class UIButton : UISprite
{
	public event Action<UIButton> onTouchUpInside;
	
	protected UIButton(string image) : base(image)
	{
	}
	
	public static UIButton create(UIToolkit manager, string filename, string highlightedFilename, int xPos, int yPos)
	{
		// Only the image is kept. The highlighted image and position are ignored.
		return new UIButton(filename);
	}
	
	public virtual void touch()
	{
		if (onTouchUpInside != null)
		{
			onTouchUpInside(this);
		}
	}
}

public class UIStateButton : UIButton
{
	private string[] filenames;
	private int state = 0;
	
	private UIStateButton(string[] filenames) : base(filenames[0])
	{
		this.filenames = filenames;
	}
	
	public static UIStateButton create(UIToolkit manager, string[] filenames, string[] highlightedFilenames, int xPos, int yPos)
	{
		return new UIStateButton(filenames);
	}
	
	// A state button moves to its next state before it tells who listens.
	public override void touch()
	{
		state = (state + 1) % filenames.Length;
		image = filenames[state];
		base.touch();
	}
}

public class UISlider : UISprite
{
	public float value;
	public event Action<UISlider, float> onChange;
	
	private UISlider(string knobFilename) : base(knobFilename)
	{
	}
	
	public static UISlider create(string knobFilename, string trackFilename, int xPos, int yPos, UISliderLayout layout, int depth)
	{
		return new UISlider(knobFilename);
	}
	
	public void drag(float to)
	{
		value = to;
		if (onChange != null)
		{
			onChange(this, value);
		}
	}
}
