/*
 * Each frame UpdateGuide either looks for a hint guide to start or checks whether the running one
 * should end. While idle, it scans the guide tables in WeakGuideGeneralLogicData and applies
 * CanStartGuide; a guide that qualifies is handed to StartGuide, which records it in currentGuide
 * and builds its highlight, arrow and text. While a guide runs, guideTimer grows each frame until
 * a timeout, a missing tagged object or IsGuideFinished ends it. It is then marked done and
 * EndGuide removes its visuals. The flashers only animate because UpdateGuide ticks them, so it
 * has to be called every frame.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Optional hint guides. At most one runs at a time; currentGuide 0 means none, so guide numbers
/// start at 1.
/// </summary>
public class WeakGuideManager
{
	/// <summary>
	/// Seconds since the current guide started. It grows only while a guide runs, and StartGuide
	/// and EndGuide set it back to 0.
	/// </summary>
	static float guideTimer = 0;
	
	static int currentGuide = 0;
	/// <summary>
	/// Compared with a strict greater-than, so a guide ends on the first frame after more than 5
	/// seconds have passed.
	/// </summary>
	static float guideTimeout = 5;
	
	/// <summary>
	/// These three lists move together: a renderer stays in highlightRenderers only if its original
	/// shader and its flasher were added at the same index.
	/// </summary>
	static List<Component> highlightRenderers = new List<Component>();
	static List<Shader> originalShaders = new List<Shader>();
	static List<Flasher> highlightFlashers = new List<Flasher>();
	
	static Color highlightColor = new Color(1, 0.941f, 0.427f, 1);
	static float highlightFlashMax = 0.45f;
	static float highlightFlashMin = 0.1f;
	static float highlightFlashSpeed = 0.45f;
	static int highlightRepeat = 9999;
	
	/// <summary>
	/// Not cleared by RestoreHighlights, so once this object is destroyed or never set, UpdateGuide
	/// calls RestoreHighlights on every frame.
	/// </summary>
	static Transform highlightTarget;
	
	/// <summary>
	/// HideArrow destroys the object but leaves the field set; Unity's overloaded bool test then
	/// reads the destroyed object as false, so later HideArrow calls skip it.
	/// </summary>
	static GameObject arrowObject;
	
	static GameObject guideTextObject;
	static Color guideTextColor = new Color(0.45f, 0.45f, 0.39f, 1);
	static float guideTextFlashMax = 0.9f;
	static float guideTextFlashMin = 0.1f;
	static float guideTextFlashSpeed = 0.9f;
	static int guideTextRepeat = 9999;
	
	static Flasher guideTextFlasher;
	
	/// <summary>
	/// Collects MeshRenderers from the target and all of its children. It swaps each one's shader
	/// for the flashing effect shader and starts a flasher on it; renderers already using the text
	/// shader are left untouched.
	/// </summary>
	public static void HighlightTarget (Transform target)
	{
		RestoreHighlights ();
		highlightTarget = target;
		highlightRenderers.AddRange (highlightTarget.GetComponentsInChildren (typeof(MeshRenderer)));
		
		for (int i = 0; i < highlightRenderers.Count; i++)
			if (((MeshRenderer)(highlightRenderers [i])).material.shader.name == "GUI/Text Shader")
			{
				// Removing at i moves the next renderer into slot i, so i steps back to visit it.
				// For example, [A, T, B] with T a text mesh becomes [A, B], and B is still
				// processed.
				highlightRenderers.RemoveAt (i);
				i --;
			}
			else
			{
				// The original shader is saved before it is replaced, at the same index as the
				// renderer, so RestoreHighlights can put it back. Reading material gives the
				// renderer its own material instance, so the swap affects only this renderer.
				originalShaders.Add (((MeshRenderer)(highlightRenderers [i])).material.shader);
				((MeshRenderer)(highlightRenderers [i])).material.shader = Shader.Find ("lanraRa/Both Side Vertex Lit UI With Color Effect");
				
				Flasher flasher = new Flasher ((Renderer)(highlightRenderers [i] as MeshRenderer), highlightColor, highlightFlashMax, highlightFlashMin, highlightFlashSpeed, Flasher.EmissionFlag);
				flasher.Start (highlightRepeat);
				highlightFlashers.Add (flasher);
			}
	}
	
	public static void RestoreHighlights ()
	{
		for (int i = 0; i < highlightRenderers.Count; i++)
			if (highlightRenderers [i] != null)
			{
				// The flasher is reset before the original shader goes back on the renderer.
				highlightFlashers [i].Reset ();
				((MeshRenderer)highlightRenderers [i]).material.shader = originalShaders [i] as Shader;
			}
		
		highlightRenderers.Clear ();
		highlightFlashers.Clear ();
		originalShaders.Clear ();
	}
	
	public static void ShowArrowAt (Transform target, float angle)
	{
		HideArrow ();
		
		arrowObject = GameObject.Instantiate (AssetBundleDataV2.LoadAsset("InLevelUI_V3/TutorialArrow") as GameObject) as GameObject;
		
		// Angle is expected to lie in [0, 360), and each quarter turn puts the arrow 40 units to
		// one side of the target. For example, 180 gives id 2, which places the arrow below. Other
		// values leave the arrow at its prefab position.
		int id = (int)(angle / 90);
		switch (id)
		{
			case 0:
				arrowObject.transform.position = target.position + new Vector3 (0, 40, -0.5f);
				break;
				
			case 1:
				arrowObject.transform.position = target.position + new Vector3 (-40, 0, -0.5f);
				break;

			case 2:
				arrowObject.transform.position = target.position + new Vector3 (0, -40, -0.5f);
				break;

			case 3:
				arrowObject.transform.position = target.position + new Vector3 (40, 0, -0.5f);
				break;
		}
		
		// Unlike the caller-chosen position, the scale is always 0.7. The z rotation is the same
		// angle that picked the side.
		arrowObject.transform.localScale = Vector3.one * 0.7f;
		Vector3 angles = arrowObject.transform.localEulerAngles;
		angles.z = angle;
		arrowObject.transform.localEulerAngles = angles;
	}
	
	public static void HideArrow ()
	{
		if (arrowObject)	GameObject.Destroy (arrowObject);
	}
	
	/// <summary>
	/// x and y are world coordinates; z is fixed at -0.4, behind the arrow's -0.5. The text comes
	/// from the prefab's child named "Text".
	/// </summary>
	public static void ShowGuideText (string textId, float x, float y)
	{
		HideGuideText ();
		
		guideTextObject = GameObject.Instantiate (AssetBundleDataV2.LoadAsset("InLevelUI_V3/GuideBG") as GameObject) as GameObject;
		guideTextObject.transform.position = new Vector3 (x, y, -0.4f);
		guideTextObject.transform.localScale = Vector3.one;
		
		guideTextFlasher = new Flasher ((MeshRenderer)(guideTextObject.GetComponent (typeof(MeshRenderer))), guideTextColor, guideTextFlashMax, guideTextFlashMin, guideTextFlashSpeed, Flasher.EmissionFlag);
		guideTextFlasher.Start (guideTextRepeat);
		
		CommonMenuUIData.SetTextById (guideTextObject.transform.Find ("Text"), LocalizationGeneralLogicData.ParseTextId (textId), CommonMenuUIData.ColorGrayMedium, true);
	}
	
	public static void HideGuideText ()
	{
		if (guideTextFlasher != null)
		{
			guideTextFlasher.Reset ();
			// Setting the field to null stops UpdateGuide from ticking a flasher whose object is
			// being destroyed.
			guideTextFlasher = null;
		}
		
		if (guideTextObject)	GameObject.Destroy (guideTextObject);
	}

	/// <summary>
	/// When no guide is running, every eligible guide is scanned. A guide that passes the earlier
	/// checks but fails the last one is marked done without being shown.
	/// </summary>
	public static void UpdateGuide ()
	{
		if (!highlightTarget)	RestoreHighlights ();
			
		int guide;
		bool notDone;
		bool prerequisiteDone;
		bool levelInRange;

		if (currentGuide == 0)
		{
			// Guide numbers run from 1 to GuideCount inclusive, so every per-guide table needs
			// GuideCount + 1 entries, with slot 0 unused.
			for (guide = 1; guide <= WeakGuideGeneralLogicData.GuideCount; guide ++)
			{
				notDone = !WeakGuideGeneralLogic.IsGuideDone (guide);
				// The value read from GuideTriggerTypes is passed to IsGuideDone, so it works as
				// another guide number that has to be done already.
				prerequisiteDone = WeakGuideGeneralLogic.IsGuideDone (WeakGuideGeneralLogicData.GuideTriggerTypes [guide]);
				// Both bounds are inclusive. For example, bounds of 3 and 5 accept experience
				// levels 3, 4 and 5.
				levelInRange = PlayerGeneralLogicV2.GetExpLevel () >= WeakGuideGeneralLogicData.GuideStepIndices [guide] && PlayerGeneralLogicV2.GetExpLevel () <= WeakGuideGeneralLogicData.GuideTriggerIds [guide];
				
				// The checks run in this order: tagged object present, then CanStartGuide on the
				// GuideIds value (not the guide number), then IsGuideDone on the GuideTargetNames
				// value.
				if (notDone && prerequisiteDone && levelInRange)
					if (GameObject.FindWithTag (WeakGuideGeneralLogicData.GuideTitles [guide]))
						if (CanStartGuide (WeakGuideGeneralLogicData.GuideIds [guide]))
							if (WeakGuideGeneralLogic.IsGuideDone (WeakGuideGeneralLogicData.GuideTargetNames [guide]))
							{
								// The loop does not stop after a start, so a later guide in the
								// same pass can replace this one. StartGuide does not clear the
								// earlier guide's arrow or text first.
								StartGuide (guide);
								// This logs the id of the guide just started, because StartGuide
								// has already set currentGuide.
								SuperDebug.Log (12, "Doing Guide " + WeakGuideGeneralLogicData.GuideIds [currentGuide]);
							}
							else
								WeakGuideGeneralLogic.MarkGuideDone (guide);
			}
		}
		else
		{
			guideTimer += Time.deltaTime;
			
			// A running guide ends after guideTimeout seconds (5), when its tagged object is gone,
			// or when its finish condition holds. Every one of these counts as done, so the guide
			// never shows again.
			if (guideTimer > guideTimeout || !GameObject.FindWithTag (WeakGuideGeneralLogicData.GuideTitles [currentGuide]) || IsGuideFinished (WeakGuideGeneralLogicData.GuideIds [currentGuide])) 
			{
				SuperDebug.Log (12, "Done Guide " + WeakGuideGeneralLogicData.GuideIds [currentGuide]);
				// The guide is marked done before EndGuide runs, because EndGuide sets
				// currentGuide to 0.
				WeakGuideGeneralLogic.MarkGuideDone (currentGuide);
				EndGuide ();
			}
		}
		
		// Flashers are ticked on every call, whether a guide was started, ended or is idle.
		for (int i = 0; i < highlightFlashers.Count; i++)
		{
			Flasher flasher = highlightFlashers [i] as Flasher;
			flasher.Update ();
		}
		
		if (guideTextFlasher != null)	guideTextFlasher.Update ();
	}
	
	/// <summary>
	/// Each visual is optional and chosen by its own flag. If GameObject.Find finds no object at a
	/// path, that visual is skipped and the guide still counts as running.
	/// </summary>
	static void StartGuide (int guide)
	{
		guideTimer = 0;
		currentGuide = guide;
		
		if (WeakGuideGeneralLogicData.HasTargetPath [currentGuide])
		{
			GameObject target = GameObject.Find (WeakGuideGeneralLogicData.TargetPaths [currentGuide]);

			if (target != null)
				HighlightTarget (target.transform);
		}
		
		if (WeakGuideGeneralLogicData.HasDelay [currentGuide])
		{
			// DelayKeys is used here as the path of the object the arrow points at, and DelayTimes
			// as the arrow angle passed to ShowArrowAt.
			GameObject arrowTarget = GameObject.Find (WeakGuideGeneralLogicData.DelayKeys [currentGuide]);

			if (arrowTarget != null)
				ShowArrowAt (arrowTarget.transform, WeakGuideGeneralLogicData.DelayTimes [currentGuide]);
		}
		
		if (WeakGuideGeneralLogicData.HasHighlight [currentGuide])
			ShowGuideText (WeakGuideGeneralLogicData.HighlightTargets [currentGuide], WeakGuideGeneralLogicData.HighlightXValues [currentGuide], WeakGuideGeneralLogicData.HighlightYValues [currentGuide]);
	}

	/// <summary>
	/// Public, so other code can stop a guide early. Doing so does not mark the guide done, so it
	/// can be picked again on a later scan.
	/// </summary>
	public static void EndGuide ()
	{
		guideTimer = 0;
		currentGuide = 0;
		
		HideGuideText ();
		HideArrow ();
		RestoreHighlights ();
	}
	
	/// <summary>
	/// Extra start condition for each guide id. Ids not listed here are allowed to start.
	/// </summary>
	static bool CanStartGuide (int guideId)
	{
		// Starts as true, so any id without a case is allowed to start.
		bool result = true;

		switch (guideId)
		{
			// IsGuideFinished returns the opposite test for ids 1 to 6, so these guides end as
			// soon as their stage condition stops holding.
			case 1: case 2:
				result = MapGeneralLogicV2.GetCurrentStageNumber () < MapGeneralLogicDataV2.FirstGuideStageLimit;
				break;

			case 3:
				result = MapGeneralLogicV2.GetCurrentStageNumber () == MapGeneralLogicDataV2.SecondGuideStage;
				break;

			case 4:
				result = MapGeneralLogicV2.GetCurrentStageNumber () == MapGeneralLogicDataV2.ThirdGuideStage;
				break;

			case 5:
				result = MapGeneralLogicV2.GetCurrentStageNumber () == MapGeneralLogicDataV2.FourthGuideStage;
				break;

			case 6:
				result = MapGeneralLogicV2.GetCurrentStageNumber () == MapGeneralLogicDataV2.FifthGuideStage;
				break;
				
			case 7:
				// Requires the page manager to exist and to be in the matching selection mode.
				result = GameObject.FindWithTag ("EquipmentBoxPageManager") != null && ((MonoEquipmentBoxPageManager)GameObject.FindWithTag ("EquipmentBoxPageManager").GetComponent (typeof(MonoEquipmentBoxPageManager))).GetScanior () == MonoEquipmentBoxPageManager.SELECT_EQUIP_TO_POWER_UP;
				break;

			// Ids 8 and 10 share this test. Id 9 adds the same recipe check to its page-mode
			// check.
			case 8: case 10:
				result = EquipmentGeneralLogic.HasCraftableRecipe ();
				break;
				
			case 9:
				result = GameObject.FindWithTag ("EquipmentBoxPageManager") != null && ((MonoEquipmentBoxPageManager)GameObject.FindWithTag ("EquipmentBoxPageManager").GetComponent (typeof(MonoEquipmentBoxPageManager))).GetScanior () == MonoEquipmentBoxPageManager.SELECT_EQUIP_TO_EVO_UP && EquipmentGeneralLogic.HasCraftableRecipe ();
				break;
				
			case 11:
				result = true;
				break;
				
			case 12:
				result = GameObject.FindWithTag ("EquipmentBoxPageManager") != null && ((MonoEquipmentBoxPageManager)GameObject.FindWithTag ("EquipmentBoxPageManager").GetComponent (typeof(MonoEquipmentBoxPageManager))).GetScanior () == MonoEquipmentBoxPageManager.SELECT_POWER_UP_MATERIAL;
				break;
				
			case 13:
				result = GameObject.FindWithTag ("EquipmentBoxPageManager") != null && ((MonoEquipmentBoxPageManager)GameObject.FindWithTag ("EquipmentBoxPageManager").GetComponent (typeof(MonoEquipmentBoxPageManager))).GetScanior () == MonoEquipmentBoxPageManager.SELECT_EQUIP_TO_SELL;
				break;
				
			case 14:
				// Unlike the other page checks, this one passes only when the tagged object is
				// absent. IsGuideFinished ends id 14 once the object appears.
				result = GameObject.FindWithTag ("FriendTopButtonManager") == null;
				break;

			case 15: case 16: case 17:
			case 18:
				result = true;
				break;
				
			case 19:
				result = GameObject.FindWithTag ("LevelEndPageManager") != null && ((MonoLevelEndPageManager)GameObject.FindWithTag ("LevelEndPageManager").GetComponent (typeof(MonoLevelEndPageManager))).HasStarEquipment ();
				break;
				
			case 20:
				result = GameObject.FindWithTag ("EquipmentPowerUpPageManager") != null && ((MonoEquipmentPowerUpPageManager)GameObject.FindWithTag ("EquipmentPowerUpPageManager").GetComponent (typeof(MonoEquipmentPowerUpPageManager))).HasUsableStarMaterialInPack ();
				break;
				
			case 21:
				result = GameObject.FindWithTag ("EquipmentPowerUpResultPageManager") != null && ((MonoEquipmentPowerUpResultPageManager)GameObject.FindWithTag ("EquipmentPowerUpResultPageManager").GetComponent (typeof(MonoEquipmentPowerUpResultPageManager))).HasStarPowerUp ();
				break;
				
			case 22:
				result = MiscData.IsMiscGuideAvailable ();
				break;
					
			case 23:
				result = GameObject.FindWithTag ("LevelDetailPageManager") != null && ((MonoLevelDetailPageManager)GameObject.FindWithTag ("LevelDetailPageManager").GetComponent (typeof(MonoLevelDetailPageManager))).IsSurviveModeAvailable ();
				break;
				
			case 24:
				result = GameObject.FindWithTag ("EmblemBoxPageManager") != null && ((MonoEmblemBoxPageManager)GameObject.FindWithTag ("EmblemBoxPageManager").GetComponent (typeof(MonoEmblemBoxPageManager))).HasUsableEmblem ();
				break;
				
			case 25:
				result = true;
				break;
				
			case 26:
				result = MapGeneralLogicV2.IsInsideWorldMode () && InsideWorldGeneralLogic.IsRankDirty ();
				break;
		}
		
		return result;
	}
	
	/// <summary>
	/// Early finish condition for each guide id. The listed ids mostly mirror CanStartGuide; any id
	/// not listed, and those returning false, end only by timeout or by losing their tagged object.
	/// </summary>
	static bool IsGuideFinished (int guideId)
	{
		// Starts as false, so ids without a case never finish early.
		bool result = false;

		switch (guideId)
		{
			case 1: case 2:
				result = MapGeneralLogicV2.GetCurrentStageNumber () >= MapGeneralLogicDataV2.FirstGuideStageLimit;
				break;

			case 3:
				result = MapGeneralLogicV2.GetCurrentStageNumber () != MapGeneralLogicDataV2.SecondGuideStage;
				break;

			case 4:
				result = MapGeneralLogicV2.GetCurrentStageNumber () != MapGeneralLogicDataV2.ThirdGuideStage;
				break;

			case 5:
				result = MapGeneralLogicV2.GetCurrentStageNumber () != MapGeneralLogicDataV2.FourthGuideStage;
				break;

			case 6:
				result = MapGeneralLogicV2.GetCurrentStageNumber () != MapGeneralLogicDataV2.FifthGuideStage;
				break;
				
			case 7:
				result = false;
				break;
				
			case 8: case 9: case 10:
				result = !EquipmentGeneralLogic.HasCraftableRecipe ();
				break;
				
			case 11: case 12: case 13:
				result = false;
				break;
				
			case 14:
				result = GameObject.FindWithTag ("FriendTopButtonManager") != null;
				break;
				
			case 15: case 16: case 17: case 18: case 19:
			case 20: case 21: case 22: case 23: case 24:
			case 25:
				result = false;
				break;
		}
		
		return result;
	}
}
