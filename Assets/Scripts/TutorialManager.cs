/*
 * Runs a step-by-step tutorial overlay through static state that all its methods share.
 * UpdateTutorial is called repeatedly: it starts the current step once a ready flag is set or an
 * object tagged with the step's name exists. StartStep then decides whether the step fires, and if
 * so shows guide text, an arrow, mesh highlights and a touch clip rectangle. A fired step finishes
 * on a later update once clipEnabled is true; the stored step then advances and ResetTutorial
 * clears every visual.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialManager
{
	/// <summary>
	/// Clip rectangle edges are fractions of the screen, measured from the top-left corner; the
	/// defaults 0..1 cover the whole screen.
	/// </summary>
	static float clipRight = 1;
	static float clipBottom = 1;
	/// <summary>
	/// False while a step's clip rectangle is waiting for input; a triggered step only completes
	/// once this is true again.
	/// </summary>
	static bool clipEnabled = true;
	
	static bool stepTriggered = false;
	static float clipLeft = 0;
	static float clipTop = 0;
	
	/// <summary>
	/// These three lists are parallel: index i of renderers, saved shaders and flashers refers to
	/// the same mesh.
	/// </summary>
	static List<Component> highlightRenderers = new List<Component>();
	static List<Shader> originalShaders = new List<Shader>();
	static List<Flasher> highlightFlashers = new List<Flasher>();
	
	static Color highlightColor = new Color(1, 0.941f, 0.427f, 1);
	static float highlightFlashMax = 0.45f;
	static float highlightFlashMin = 0.1f;
	static float highlightFlashSpeed = 0.45f;
	static int highlightRepeat = 9999;
	
	static Transform highlightTarget;
	
	static GameObject arrowObject;
	
	static GameObject guideTextObject;
	static Color guideTextColor = new Color(0.45f, 0.45f, 0.39f, 1);
	static float guideTextFlashMax = 0.9f;
	static float guideTextFlashMin = 0.1f;
	static float guideTextFlashSpeed = 0.9f;
	static int guideTextRepeat = 9999;
	
	static Flasher guideTextFlasher;
	
	/// <summary>
	/// Needs at least one active touch, otherwise GetTouch fails; it uses the most recent touch.
	/// </summary>
	public static Vector2 GetValidTouchPosition ()
	{
		Vector2 touch = new Vector2 (-1, -1);
		touch = Input.GetTouch (Input.touchCount - 1).position;
		// Flips y to a top-left origin so it matches the clip fractions, e.g. on a 1000x800 screen
		// a touch at (300, 600) becomes (300, 200), giving fractions 0.3 and 0.25.
		touch = new Vector2 (touch.x, Screen.height - touch.y);
		
		// Touches outside the clip rectangle, or any touch while an error or connection dialog
		// exists, yield the (-1, -1) sentinel.
		if (touch.x / Screen.width < clipLeft || touch.x / Screen.width > clipRight || touch.y / Screen.height < clipTop || touch.y / Screen.height > clipBottom || GameObject.FindWithTag ("ErrorDialog") || GameObject.FindWithTag ("ConnectionDialog"))
			return new Vector2 (-1, -1);
		else
			return Input.GetTouch (Input.touchCount - 1).position;
	}
	
	public static Vector2 GetMousePosition ()
	{
		return new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
	}

	/// <summary>
	/// Converts a rectangle given in aspect-screen units into clip fractions and marks the step as
	/// waiting for input.
	/// </summary>
	public static void SetClipRect (Vector2 position, float width, float height)
	{
		clipEnabled = false;
		clipLeft = position.x / GlobalVars.GetScreenWidthForAspect ();
		clipRight = (position.x + width) / GlobalVars.GetScreenWidthForAspect ();
		clipTop = position.y / GlobalVars.GetScreenHeightForAspect ();
		clipBottom = (position.y + height) / GlobalVars.GetScreenHeightForAspect ();
		// Only horizontal edges are scaled about the screen centre, e.g. with width 960, x 240 and
		// width 240, left 0.25 and scale 0.8 give (0.25-0.5)*0.8+0.5 = 0.3, while right 0.5 stays
		// 0.5.
		clipLeft = (clipLeft - 0.5f) * GlobalVars.ComputeScreenScale () + 0.5f;
		clipRight = (clipRight - 0.5f) * GlobalVars.ComputeScreenScale () + 0.5f;
	}
	
	public static void ResetClip ()
	{
		clipEnabled = true;
		clipLeft = 0;
		clipRight = 1;
		clipTop = 0;
		clipBottom = 1;
	}
	
	public static void EnableClipIfStepTriggered ()
	{
		if (stepTriggered)	clipEnabled = true;
	}
	
	public static bool IsClipEnabled ()
	{
		return clipEnabled;
	}

	/// <summary>
	/// Expects a world position with the origin at the screen centre and y pointing up, e.g. (0,0)
	/// on a 960x640 aspect screen maps to fractions (0.5, 0.5); unlike SetClipRect, no screen scale
	/// is applied.
	/// </summary>
	static bool IsInsideRect (Vector3 position, float left, float right, float top, float bottom)
	{
		position.x += GlobalVars.GetScreenWidthForAspect() / 2;
		position.y = GlobalVars.GetScreenHeightForAspect() - (position.y + GlobalVars.GetScreenHeightForAspect() / 2);
		
		if (position.x / GlobalVars.GetScreenWidthForAspect () < left || position.x / GlobalVars.GetScreenWidthForAspect () > right || position.y / GlobalVars.GetScreenHeightForAspect () < top || position.y / GlobalVars.GetScreenHeightForAspect () > bottom)
		{
			SuperDebug.Log (12, position + string.Empty);
			return false;
		}
		else
			return true;
	}
	
	/// <summary>
	/// Any earlier highlight is restored first, so only one target flashes at a time.
	/// </summary>
	public static void HighlightTarget (Transform target)
	{
		RestoreHighlights ();
		highlightTarget = target;
		highlightRenderers.AddRange (highlightTarget.GetComponentsInChildren (typeof(MeshRenderer)));
		
		for (int i = 0; i < highlightRenderers.Count; i++)
			if (((MeshRenderer)(highlightRenderers [i])).material.shader.name == "GUI/Text Shader")
			{
				// Text meshes are dropped from the list and the index is stepped back, so the
				// three lists stay aligned.
				highlightRenderers.RemoveAt (i);
				i --;
			}
			else
			{
				originalShaders.Add (((MeshRenderer)(highlightRenderers [i])).material.shader);
				((MeshRenderer)(highlightRenderers [i])).material.shader = Shader.Find ("lanraRa/Both Side Vertex Lit UI With Color Effect");
				
				Flasher flasher = new Flasher ((Renderer)(highlightRenderers [i] as MeshRenderer), highlightColor, highlightFlashMax, highlightFlashMin, highlightFlashSpeed, Flasher.EmissionFlag);
				flasher.Start (highlightRepeat);
				highlightFlashers.Add (flasher);
			}
	}
	
	/// <summary>
	/// Renderers destroyed since highlighting are skipped, so their flashers are not reset; all
	/// three lists are cleared in every case.
	/// </summary>
	public static void RestoreHighlights ()
	{
		for (int i = 0; i < highlightRenderers.Count; i++)
			if (highlightRenderers [i] != null)
			{
				highlightFlashers [i].Reset ();
				((MeshRenderer)highlightRenderers [i]).material.shader = originalShaders [i] as Shader;
			}
		
		highlightRenderers.Clear ();
		highlightFlashers.Clear ();
		originalShaders.Clear ();
	}
	
	public static void ShowArrow (float angle, Vector3 position, float scale)
	{
		HideArrow ();
		// Any existing arrow is destroyed first; angle sets the z rotation in degrees and scale is
		// applied uniformly.
		arrowObject = GameObject.Instantiate (AssetBundleDataV2.LoadAsset("InLevelUI_V3/TutorialArrow") as GameObject) as GameObject;
		arrowObject.transform.position = position;
		// A fixed z of -0.5 is forced whatever z was passed; the guide text uses -0.4.
		arrowObject.transform.position = new Vector3 (arrowObject.transform.position.x, arrowObject.transform.position.y, -0.5f);
		arrowObject.transform.localScale = Vector3.one * scale;
		Vector3 angles = arrowObject.transform.localEulerAngles;
		angles.z = angle;
		arrowObject.transform.localEulerAngles = angles;
	}
	
	public static void HideArrow ()
	{
		if (arrowObject)	GameObject.Destroy (arrowObject);
	}
	
	public static void ShowGuideText (string textId, Vector3 position, float scale)
	{
		HideGuideText ();
		guideTextObject = GameObject.Instantiate (AssetBundleDataV2.LoadAsset("InLevelUI_V3/GuideBG") as GameObject) as GameObject;
		guideTextObject.transform.position = new Vector3 (position.x, position.y, -0.4f);
		guideTextObject.transform.localScale = Vector3.one * scale;
		
		guideTextFlasher = new Flasher ((MeshRenderer)(guideTextObject.GetComponent (typeof(MeshRenderer))), guideTextColor, guideTextFlashMax, guideTextFlashMin, guideTextFlashSpeed, Flasher.EmissionFlag);
		guideTextFlasher.Start (guideTextRepeat);
		
		// The guide background needs a child named "Text", which receives the localized string.
		CommonMenuUIData.SetTextById (guideTextObject.transform.Find ("Text"), LocalizationGeneralLogicData.ParseTextId (textId), CommonMenuUIData.ColorGrayMedium, true);
	}
	
	public static void HideGuideText ()
	{
		if (guideTextFlasher != null)
		{
			guideTextFlasher.Reset ();
			guideTextFlasher = null;
		}
		
		if (guideTextObject)	GameObject.Destroy (guideTextObject);
	}
	
	/// <summary>
	/// Does nothing unless GlobalVars.IsCacheEnabled is set; otherwise it starts, completes and
	/// animates steps.
	/// </summary>
	public static void UpdateTutorial ()
	{
		if (!GlobalVars.IsCacheEnabled)	return;
		
		// If the highlight target has been destroyed or was never set, the swapped shaders are put
		// back.
		if (!highlightTarget)	RestoreHighlights ();

		int step = TutorialGeneralLogic.GetCurrentStep ();
		Flasher flasher;
		
		// A step that does not fire in StartStep is retried on every call until a candidate lands
		// inside its rectangle.
		if (step <= TutorialGeneralLogicData.LastStepIndex && !stepTriggered)
			if (TutorialGeneralLogic.ReadyCheckNow || GameObject.FindWithTag (TutorialGeneralLogicData.StepNames [step]))
			{
				TutorialGeneralLogic.ReadyCheckNow = false;
				StartStep (step);
			}
		
		// Steps without a clip rectangle call ResetClip, so they complete on this same call.
		if (stepTriggered && clipEnabled)
		{
			SuperDebug.Log (12, "Done Tutorial " + step);
			
			// A nonzero extra id fires a step event before advancing; zero means no event.
			if (step <= TutorialGeneralLogicData.LastStepIndex && TutorialGeneralLogicData.StepExtraIds [step] != 0)
				TutorialGeneralLogic.TriggerStepEvent (TutorialGeneralLogicData.StepExtraIds [step]);
		
			stepTriggered = false;
			step ++;
			TutorialGeneralLogic.SetCurrentStep (step);
		
			ResetTutorial ();
		}
		
		for (int i = 0; i < highlightFlashers.Count; i++)
		{
			flasher = highlightFlashers [i] as Flasher;
			flasher.Update ();
		}
		
		if (guideTextFlasher != null)	guideTextFlasher.Update ();
	}
	
	/// <summary>
	/// Draws the clip rectangle in world units by reversing the fraction mapping: red top, blue
	/// bottom, green left, yellow right.
	/// </summary>
	public static void DrawClipGizmos ()
	{
		if (GlobalVars.IsSignatureLogEnabled)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawLine (new Vector3 ((clipLeft - 0.5f) * GlobalVars.GetScreenWidthForAspect () / GlobalVars.ComputeScreenScale (), (0.5f - clipTop) * GlobalVars.GetScreenHeightForAspect (), 0), new Vector3 ((clipRight - 0.5f) * GlobalVars.GetScreenWidthForAspect () / GlobalVars.ComputeScreenScale (), (0.5f - clipTop) * GlobalVars.GetScreenHeightForAspect (), 0));
			
			Gizmos.color = Color.blue;
			Gizmos.DrawLine (new Vector3 ((clipLeft - 0.5f) * GlobalVars.GetScreenWidthForAspect () / GlobalVars.ComputeScreenScale (), (0.5f - clipBottom) * GlobalVars.GetScreenHeightForAspect (), 0), new Vector3 ((clipRight - 0.5f) * GlobalVars.GetScreenWidthForAspect () / GlobalVars.ComputeScreenScale (), (0.5f - clipBottom) * GlobalVars.GetScreenHeightForAspect (), 0));
			
			Gizmos.color = Color.green;
			Gizmos.DrawLine (new Vector3 ((clipLeft - 0.5f) * GlobalVars.GetScreenWidthForAspect () / GlobalVars.ComputeScreenScale (), (0.5f - clipBottom) * GlobalVars.GetScreenHeightForAspect (), 0), new Vector3 ((clipLeft - 0.5f) * GlobalVars.GetScreenWidthForAspect () / GlobalVars.ComputeScreenScale (), (0.5f - clipTop) * GlobalVars.GetScreenHeightForAspect (), 0));
				
			Gizmos.color = Color.yellow;
			Gizmos.DrawLine (new Vector3 ((clipRight - 0.5f) * GlobalVars.GetScreenWidthForAspect () / GlobalVars.ComputeScreenScale (), (0.5f - clipBottom) * GlobalVars.GetScreenHeightForAspect (), 0), new Vector3 ((clipRight - 0.5f) * GlobalVars.GetScreenWidthForAspect () / GlobalVars.ComputeScreenScale (), (0.5f - clipTop) * GlobalVars.GetScreenHeightForAspect (), 0));
		}
	}
	
	/// <summary>
	/// Sets stepTriggered only if the step's conditions hold, then shows that step's visuals.
	/// </summary>
	static void StartStep (int step)
	{
		SuperDebug.Log (12, "Doing Tutorial " + step);
	
		float left;
		float right;
		float top;
		float bottom;
		
		GameObject [] candidates = null;
		int index = 0;
		
		if (TutorialGeneralLogicData.StepHasMessage [step])
		{
			// The rectangle comes from four per-step arrays used as x, width, y and height in
			// aspect-screen units.
			left = TutorialGeneralLogicData.StepStartTimes [step] / GlobalVars.GetScreenWidthForAspect ();
			right = (TutorialGeneralLogicData.StepStartTimes [step] + TutorialGeneralLogicData.StepFadeInTimes [step]) / GlobalVars.GetScreenWidthForAspect ();
			top = TutorialGeneralLogicData.StepDurations [step] / GlobalVars.GetScreenHeightForAspect ();
			bottom = (TutorialGeneralLogicData.StepDurations [step] + TutorialGeneralLogicData.StepFadeOutTimes [step]) / GlobalVars.GetScreenHeightForAspect ();

			candidates = GameObject.FindGameObjectsWithTag (TutorialGeneralLogicData.StepMessages [step]);
			
			for (index = 0; index < candidates.Length; index ++)
				if (IsInsideRect (candidates [index].transform.position, left, right, top, bottom))
				{
					stepTriggered = true;
					break;
				}
		}
		else
			stepTriggered = true;
	
		if (stepTriggered)
		{
			// StepTargetNames supplies the text id, shown at StepPositions with scale 1.
			if (TutorialGeneralLogicData.StepHasPosition [step])
				ShowGuideText (TutorialGeneralLogicData.StepTargetNames [step], TutorialGeneralLogicData.StepPositions [step], 1);
			
			// The arrow takes its angle from StepOffsetStarts, its position from StepOffsets and
			// its scale from StepOffsetEnds.
			if (TutorialGeneralLogicData.StepHasOffset [step])
				ShowArrow (TutorialGeneralLogicData.StepOffsetStarts [step], TutorialGeneralLogicData.StepOffsets [step], TutorialGeneralLogicData.StepOffsetEnds [step]);
				
			if (TutorialGeneralLogicData.StepHasMessage [step])
				HighlightTarget (candidates [index].transform);
				
			// The same four arrays that chose the candidate also define the touch clip rectangle.
			if (TutorialGeneralLogicData.StepHasTiming [step])
				SetClipRect (new Vector2 (TutorialGeneralLogicData.StepStartTimes [step], TutorialGeneralLogicData.StepDurations [step]), TutorialGeneralLogicData.StepFadeInTimes [step], TutorialGeneralLogicData.StepFadeOutTimes [step]);
			else
				ResetClip ();
		}
	}
	
	/// <summary>
	/// Clears the trigger flag and every visual, and restores full-screen touch input.
	/// </summary>
	public static void ResetTutorial ()
	{
		stepTriggered = false;
		HideGuideText ();
		ResetClip ();
		HideArrow ();
		RestoreHighlights ();
	}
}
