/*
 * Builds a static table that maps each entity type to the interaction tags it accepts, and applies
 * tag-driven effects from an acting unit to the units it reaches. BuildRules must run once before
 * any lookup. HasRule reads the table after masking a unit's class with EntityData.TypeMask. Each
 * query method asks CollisionManager for one or more targets and passes each one, with the
 * caller's tag array, to ApplyInteraction. That method runs an effect only when the caller's array
 * holds its tag, the target's rule lists it, and both units implement the interfaces it needs.
 * Flags set by earlier effects suppress some later ones, so the order of the blocks matters.
 */
using Combat;
using UnityEngine;

[System.Serializable]
public class InteractiveManager
{
	[System.NonSerialized]
	private static bool initialized = false;
	
	[System.NonSerialized]
	public static int Counter = 0;
	
	/// <summary>
	/// These values are copied into the rule lists when BuildRules runs. Reassigning a field
	/// afterwards changes what ApplyInteraction looks for, but not the rules already stored.
	/// </summary>
	[System.NonSerialized]
	public static int Tag01 = 1;
	
	[System.NonSerialized]
	public static int Tag02 = 2;
	
	[System.NonSerialized]
	public static int Tag03 = 3;
	
	[System.NonSerialized]
	public static int Tag04 = 4;
	
	[System.NonSerialized]
	public static int Tag05 = 5;
	
	[System.NonSerialized]
	public static int Tag06 = 6;
	
	[System.NonSerialized]
	public static int Tag07 = 7;
	
	[System.NonSerialized]
	public static int Tag08 = 8;
	
	[System.NonSerialized]
	public static int Tag09 = 9;
	
	[System.NonSerialized]
	public static int Tag10 = 10;
	
	[System.NonSerialized]
	public static int Tag12 = 12;
	
	[System.NonSerialized]
	public static int Tag13 = 13;
	
	[System.NonSerialized]
	public static int Tag14 = 14;
	
	[System.NonSerialized]
	public static int Tag15 = 15;
	
	[System.NonSerialized]
	public static int Tag16 = 16;
	
	[System.NonSerialized]
	public static int Tag17 = 17;
	
	[System.NonSerialized]
	public static int Tag18 = 18;
	
	[System.NonSerialized]
	public static int Tag19 = 19;
	
	[System.NonSerialized]
	public static int Tag20 = 20;
	
	[System.NonSerialized]
	public static int Tag21 = 21;
	
	[System.NonSerialized]
	public static int Tag22 = 22;
	
	[System.NonSerialized]
	public static int Tag23 = 23;
	
	[System.NonSerialized]
	public static int Tag24 = 24;
	
	[System.NonSerialized]
	public static int Tag25 = 25;
	
	[System.NonSerialized]
	public static int Tag26 = 26;
	
	[System.NonSerialized]
	public static int Tag27 = 27;
	
	[System.NonSerialized]
	public static int Tag28 = 28;
	
	[System.NonSerialized]
	public static int Tag29 = 29;
	
	[System.NonSerialized]
	public static int Tag30 = 30;
	
	[System.NonSerialized]
	public static int Tag31 = 31;
	
	[System.NonSerialized]
	public static int Tag33 = 33;
	
	[System.NonSerialized]
	public static int Tag34 = 34;
	
	[System.NonSerialized]
	public static int Tag35 = 35;
	
	[System.NonSerialized]
	public static int Tag36 = 36;
	
	[System.NonSerialized]
	public static int Tag37 = 37;
	
	[System.NonSerialized]
	public static int Tag38 = 38;
	
	[System.NonSerialized]
	public static int Tag39 = 39;
	
	[System.NonSerialized]
	public static int Tag40 = 40;
	
	[System.NonSerialized]
	public static int Tag41 = 41;
	
	[System.NonSerialized]
	public static int Tag42 = 42;
	
	[System.NonSerialized]
	public static int Tag43 = 43;
	
	[System.NonSerialized]
	public static int Tag44 = 44;
	
	[System.NonSerialized]
	public static int Tag45 = 45;
	
	[System.NonSerialized]
	public static int Tag46 = 46;
	
	[System.NonSerialized]
	public static int Tag47 = 47;
	
	[System.NonSerialized]
	public static int Tag48 = 48;
	
	[System.NonSerialized]
	public static int Tag49 = 49;
	
	[System.NonSerialized]
	public static int Tag50 = 50;
	
	/// <summary>
	/// Maps a masked entity type to the tag values that type accepts as a target. It is null until
	/// BuildRules runs, and HasRule dereferences it directly, so BuildRules must have run before
	/// any interaction method is called.
	/// </summary>
	[System.NonSerialized]
	public static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> InteractionTable;
	
	/// <summary>
	/// Copies the tag array into a fresh list and stores it under entityType. Dictionary.Add throws
	/// ArgumentException on a key already present, so each type can be registered only once, and
	/// two EntityData constants with the same value would stop BuildRules partway. Repeated tags
	/// inside one array are kept as given; lookups only test membership, so a duplicate changes
	/// nothing.
	/// </summary>
	private static void AddRule(int entityType, int[] tags)
	{
		System.Collections.Generic.List<int> rules = new System.Collections.Generic.List<int>();
		for (int i = 0; i < tags.Length; i++)
		{
			rules.Add(tags[i]);
		}
		InteractionTable.Add(entityType, rules);
	}
	
	/// <summary>
	/// Creates the table and registers every rule in one pass. A type registered with an empty
	/// array is known but accepts no tag, so HasRule answers false for it without the warning that
	/// an unregistered type produces. The order of the AddRule calls and the order of tags inside a
	/// list don't affect any lookup.
	/// </summary>
	public static void BuildRules()
	{
		if (initialized)
		{
			return;
		}
		// The flag is raised before the table is created, so a second caller returns before
		// touching InteractionTable.
		initialized = true;
		InteractionTable = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>();
		// Types registered with new int[0] accept nothing, so every block in ApplyInteraction is
		// skipped for targets of these types.
		AddRule(EntityData.Type012, new int[0]);
		AddRule(EntityData.Type013, new int[0]);
		// Type016 to Type019, Type039 and Type040 accept only Tag01 and Tag02. For these targets
		// only the attack-info block and the Tag02 build-and-validate block in ApplyInteraction
		// can act.
		AddRule(EntityData.Type016, new int[]
		{
			Tag01,
			Tag02
		});
		AddRule(EntityData.Type017, new int[]
		{
			Tag01,
			Tag02
		});
		AddRule(EntityData.Type018, new int[]
		{
			Tag01,
			Tag02
		});
		AddRule(EntityData.Type019, new int[]
		{
			Tag01,
			Tag02
		});
		AddRule(EntityData.Type020, new int[0]);
		AddRule(EntityData.Type021, new int[0]);
		AddRule(EntityData.Type022, new int[0]);
		AddRule(EntityData.Type023, new int[0]);
		AddRule(EntityData.Type024, new int[0]);
		AddRule(EntityData.Type025, new int[0]);
		AddRule(EntityData.Type026, new int[0]);
		AddRule(EntityData.Type027, new int[0]);
		AddRule(EntityData.Type028, new int[0]);
		AddRule(EntityData.Type039, new int[]
		{
			Tag01,
			Tag02
		});
		AddRule(EntityData.Type040, new int[]
		{
			Tag01,
			Tag02
		});
		AddRule(EntityData.Type041, new int[0]);
		AddRule(EntityData.Type042, new int[0]);
		AddRule(EntityData.Type043, new int[0]);
		AddRule(EntityData.Type044, new int[0]);
		// Type045, Type046, Type092 and Type093 add Tag06 to the Tag01 and Tag02 pair, which lets
		// the Trigger block act on them as well.
		AddRule(EntityData.Type045, new int[]
		{
			Tag01,
			Tag02,
			Tag06
		});
		AddRule(EntityData.Type046, new int[]
		{
			Tag01,
			Tag02,
			Tag06
		});
		AddRule(EntityData.Type047, new int[0]);
		// Type048, Type089, Type090 and Type091 accept only Tag49, so only the final ResetState
		// block in ApplyInteraction can act on them.
		AddRule(EntityData.Type048, new int[]
		{
			Tag49
		});
		AddRule(EntityData.Type049, new int[0]);
		AddRule(EntityData.Type050, new int[0]);
		AddRule(EntityData.Type051, new int[0]);
		AddRule(EntityData.Type052, new int[0]);
		AddRule(EntityData.Type053, new int[0]);
		AddRule(EntityData.Type054, new int[0]);
		AddRule(EntityData.Type055, new int[0]);
		AddRule(EntityData.Type056, new int[0]);
		AddRule(EntityData.Type057, new int[0]);
		AddRule(EntityData.Type058, new int[0]);
		AddRule(EntityData.Type059, new int[0]);
		AddRule(EntityData.Type060, new int[0]);
		AddRule(EntityData.Type061, new int[0]);
		AddRule(EntityData.Type062, new int[0]);
		AddRule(EntityData.Type063, new int[0]);
		AddRule(EntityData.Type064, new int[0]);
		AddRule(EntityData.Type065, new int[0]);
		AddRule(EntityData.Type066, new int[0]);
		// Tag37 appears in no other list, so the SetScale block in ApplyInteraction can act only
		// on targets of this type.
		AddRule(EntityData.Type067, new int[]
		{
			Tag37,
			Tag49
		});
		AddRule(EntityData.Type068, new int[0]);
		AddRule(EntityData.Type069, new int[0]);
		AddRule(EntityData.Type070, new int[0]);
		AddRule(EntityData.Type071, new int[0]);
		AddRule(EntityData.Type072, new int[0]);
		AddRule(EntityData.Type092, new int[]
		{
			Tag01,
			Tag02,
			Tag06
		});
		AddRule(EntityData.Type093, new int[]
		{
			Tag01,
			Tag02,
			Tag06
		});
		AddRule(EntityData.Type074, new int[0]);
		AddRule(EntityData.Type076, new int[0]);
		// Type077 accepts only Tag01, and Type086 accepts Tag01 and Tag49. For these targets the
		// attack-info block and its nested blocks run, and nothing else does, apart from
		// ResetState for Type086.
		AddRule(EntityData.Type077, new int[]
		{
			Tag01
		});
		AddRule(EntityData.Type086, new int[]
		{
			Tag01,
			Tag49
		});
		AddRule(EntityData.Type087, new int[0]);
		AddRule(EntityData.Type088, new int[0]);
		AddRule(EntityData.Type089, new int[]
		{
			Tag49
		});
		AddRule(EntityData.Type090, new int[]
		{
			Tag49
		});
		AddRule(EntityData.Type091, new int[]
		{
			Tag49
		});
		// Type094 through Type130 share this 31-tag list in the same order, with these variations:
		// Type098 and Type116 add Tag13; Type100 drops Tag03, Tag06 and Tag20; Type102 and Type103
		// drop Tag03; Type106 and Type119 drop Tag27; Type107 and Type120 drop Tag28.
		AddRule(EntityData.Type094, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type095, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type096, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type097, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		// Tag13 appears only here and in Type116's list, so the Tag13 attack-result block can act
		// only on targets of these two types.
		AddRule(EntityData.Type098, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag13,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type099, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		// Without Tag03, Tag06 and Tag20, targets of this type never get the effect-host block,
		// the Trigger block or the block that replaces the target with a spawned NPC.
		AddRule(EntityData.Type100, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag04,
			Tag05,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type101, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		// Same as the shared list without Tag03, so the effect-host block is skipped for this type
		// and for Type103.
		AddRule(EntityData.Type102, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type103, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type104, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type105, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		// Without Tag27 the knockback block is skipped for this type. Type119 has the same list.
		AddRule(EntityData.Type106, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		// Without Tag28 the Ignite block is skipped for this type. Type120 has the same list.
		AddRule(EntityData.Type107, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type108, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type109, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type110, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type111, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type112, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type113, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type114, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type115, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		// Same list as Type098, including the Tag13 entry.
		AddRule(EntityData.Type116, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag13,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type117, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type118, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		// Same list as Type106, without Tag27.
		AddRule(EntityData.Type119, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		// Same list as Type107, without Tag28.
		AddRule(EntityData.Type120, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type121, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type122, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type123, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type124, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type125, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type126, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type127, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type128, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type129, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		AddRule(EntityData.Type130, new int[]
		{
			Tag01,
			Tag36,
			Tag02,
			Tag03,
			Tag04,
			Tag05,
			Tag06,
			Tag15,
			Tag21,
			Tag14,
			Tag17,
			Tag16,
			Tag24,
			Tag22,
			Tag23,
			Tag20,
			Tag25,
			Tag18,
			Tag19,
			Tag27,
			Tag28,
			Tag09,
			Tag34,
			Tag35,
			Tag38,
			Tag08,
			Tag40,
			Tag42,
			Tag43,
			Tag44,
			Tag50
		});
		// Type131, Type132 and Type134 share this nine-tag list. Type133, registered between them,
		// accepts nothing.
		AddRule(EntityData.Type131, new int[]
		{
			Tag01,
			Tag14,
			Tag17,
			Tag23,
			Tag28,
			Tag42,
			Tag43,
			Tag44,
			Tag21
		});
		AddRule(EntityData.Type132, new int[]
		{
			Tag01,
			Tag14,
			Tag17,
			Tag23,
			Tag28,
			Tag42,
			Tag43,
			Tag44,
			Tag21
		});
		AddRule(EntityData.Type133, new int[0]);
		AddRule(EntityData.Type134, new int[]
		{
			Tag01,
			Tag14,
			Tag17,
			Tag23,
			Tag28,
			Tag42,
			Tag43,
			Tag44,
			Tag21
		});
		// Type135 and Type136 share this 35-entry list, which holds Tag15 twice, so it has 34
		// distinct tags. Tag07, Tag10, Tag12, Tag26, Tag29, Tag30, Tag31, Tag33, Tag39, Tag41 and
		// Tag45 to Tag48 appear in no other list. The ApplyInteraction blocks for these tags can
		// therefore act only on targets of these two types.
		AddRule(EntityData.Type135, new int[]
		{
			Tag01,
			Tag04,
			Tag07,
			Tag08,
			Tag09,
			Tag10,
			Tag12,
			Tag26,
			Tag15,
			Tag27,
			Tag28,
			Tag29,
			Tag30,
			Tag16,
			Tag17,
			Tag31,
			Tag33,
			Tag41,
			Tag23,
			Tag14,
			Tag36,
			Tag21,
			Tag15,
			Tag19,
			Tag18,
			Tag05,
			Tag02,
			Tag34,
			Tag35,
			Tag39,
			Tag40,
			Tag45,
			Tag46,
			Tag47,
			Tag48
		});
		AddRule(EntityData.Type136, new int[]
		{
			Tag01,
			Tag04,
			Tag07,
			Tag08,
			Tag09,
			Tag10,
			Tag12,
			Tag26,
			Tag15,
			Tag27,
			Tag28,
			Tag29,
			Tag30,
			Tag16,
			Tag17,
			Tag31,
			Tag33,
			Tag41,
			Tag23,
			Tag14,
			Tag36,
			Tag21,
			Tag15,
			Tag19,
			Tag18,
			Tag05,
			Tag02,
			Tag34,
			Tag35,
			Tag39,
			Tag40,
			Tag45,
			Tag46,
			Tag47,
			Tag48
		});
	}
	
	/// <summary>
	/// Linear scan of the caller's array that stops at the first match. An empty array returns
	/// false, and a null array throws NullReferenceException when Length is read. ApplyInteraction
	/// calls this before each block, so the tag array passed in must not be null.
	/// </summary>
	public static bool ContainsTag(int[] tags, int tag)
	{
		for (int i = 0; i < tags.Length; i++)
		{
			if (tag == tags[i])
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The same membership test for the lists stored in InteractionTable. It stops at the first
	/// match, and an empty list returns false.
	/// </summary>
	public static bool ListContainsTag(System.Collections.Generic.List<int> tags, int tag)
	{
		foreach (int i in tags)
		{
			if (i == tag)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Masks from with EntityData.TypeMask before the lookup, so bits outside the mask are ignored,
	/// and classes that differ only in those bits share one rule. A type with no entry produces a
	/// warning and answers false. ApplyInteraction calls this once per requested tag, so one
	/// unregistered target type can raise several warnings in a single interaction.
	/// </summary>
	public static bool HasRule(int from, int type)
	{
		if (InteractionTable.ContainsKey(from & EntityData.TypeMask))
		{
			return ListContainsTag(InteractionTable[from & EntityData.TypeMask], type);
		}
		// The warning joins MoleExceptions.INVALID_STATE_EXCEPTION, the plugin's separator and the
		// unmasked value, so any bits outside the mask still appear in the report.
		TheTalkingDataPlugin.ReportWarning(MoleExceptions.INVALID_STATE_EXCEPTION + TheTalkingDataPlugin.Separator + "entityType:" + from);
		return false;
	}
	
	/// <summary>
	/// Tests the pair with CollisionManager.CanCollideWith using CollisionManager.ReachCheck. On
	/// success it applies the interaction with the unit passed as ignoreEntity as the target and
	/// returns that unit; otherwise it returns null and applies nothing.
	/// </summary>
	public static IAttackerUnit TryInteract(IAttackerUnit entity, IAttackerUnit ignoreEntity, int[] excludeTypes)
	{
		if (CollisionManager.CanCollideWith(entity, ignoreEntity, CollisionManager.ReachCheck))
		{
			ApplyInteraction(entity, ignoreEntity, excludeTypes);
			return ignoreEntity;
		}
		return null;
	}
	
	/// <summary>
	/// Takes the unit that CollisionManager.FindNearestAhead returns for this radius and these
	/// collision types. It applies the interaction only when that unit is non-null and returns it
	/// either way, so the caller gets null when nothing was found.
	/// </summary>
	public static IAttackerUnit PickTarget(IAttackerUnit entity, float radius, int[] checkCollisionTypes, int[] excludeTypes)
	{
		IAttackerUnit target = CollisionManager.FindNearestAhead(entity, radius, checkCollisionTypes);
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(target, null))
		{
			ApplyInteraction(entity, target, excludeTypes);
		}
		return target;
	}
	
	/// <summary>
	/// Applies the interaction to each unit in the list from CollisionManager.GetEntitiesInCone and
	/// returns that same list. The list must be non-null, because Count is read before the loop; an
	/// empty list is returned unchanged.
	/// </summary>
	public static System.Collections.Generic.List<IAttackerUnit> InteractAll(IAttackerUnit entity, float radius, float halfZ, int[] checkCollisionTypes, int[] excludeTypes)
	{
		System.Collections.Generic.List<IAttackerUnit> list = CollisionManager.GetEntitiesInCone(entity, radius, halfZ, checkCollisionTypes);
		if (list.Count > 0)
		{
			// Each target gets its own ApplyInteraction call, which rechecks that the entity is
			// alive. If the entity stops being alive partway through the loop, the remaining
			// targets get no effects.
			foreach (IAttackerUnit target in list)
			{
				ApplyInteraction(entity, target, excludeTypes);
			}
		}
		return list;
	}
	
	/// <summary>
	/// The same loop as InteractAll, over the list from CollisionManager.GetEntitiesInConeSorted.
	/// Targets are affected and returned in that list's order.
	/// </summary>
	public static System.Collections.Generic.List<IAttackerUnit> InteractAllInRange(IAttackerUnit entity, float radius, float height, int[] checkCollisionTypes, int[] excludeTypes)
	{
		System.Collections.Generic.List<IAttackerUnit> list = CollisionManager.GetEntitiesInConeSorted(entity, radius, height, checkCollisionTypes);
		if (list.Count > 0)
		{
			foreach (IAttackerUnit target in list)
			{
				ApplyInteraction(entity, target, excludeTypes);
			}
		}
		return list;
	}
	
	/// <summary>
	/// Applies the interaction to the unit from CollisionManager.FindFirstHit with ReachCheck, if
	/// any, and returns it; the result is null when there was no hit.
	/// </summary>
	public static IAttackerUnit InteractFirst(IAttackerUnit entity, int[] checkCollisionTypes, int[] excludeTypes)
	{
		IAttackerUnit target = CollisionManager.FindFirstHit(entity, checkCollisionTypes, CollisionManager.ReachCheck);
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(target, null))
		{
			ApplyInteraction(entity, target, excludeTypes);
		}
		return target;
	}
	
	/// <summary>
	/// Applies the interaction to each unit from CollisionManager.GetBlockersAlong with ReachCheck,
	/// and returns the list it was given, whether or not it is empty.
	/// </summary>
	public static System.Collections.Generic.List<IAttackerUnit> InteractAllByTags(IAttackerUnit entity, int[] checkCollisionTypes, int[] excludeTypes)
	{
		System.Collections.Generic.List<IAttackerUnit> list = CollisionManager.GetBlockersAlong(entity, checkCollisionTypes, CollisionManager.ReachCheck);
		if (list.Count > 0)
		{
			foreach (IAttackerUnit target in list)
			{
				ApplyInteraction(entity, target, excludeTypes);
			}
		}
		return list;
	}
	
	/// <summary>
	/// Applies the interaction to each unit from CollisionManager.GetEntitiesInRing, which is given
	/// the radius, height and startHeight as passed, and returns that list.
	/// </summary>
	public static System.Collections.Generic.List<IAttackerUnit> InteractWithin3D(IAttackerUnit entity, float radius, float height, float startHeight, int[] checkCollisionTypes, int[] excludeTypes)
	{
		System.Collections.Generic.List<IAttackerUnit> list = CollisionManager.GetEntitiesInRing(entity, radius, height, startHeight, checkCollisionTypes);
		if (list.Count > 0)
		{
			foreach (IAttackerUnit target in list)
			{
				ApplyInteraction(entity, target, excludeTypes);
			}
		}
		return list;
	}
	
	/// <summary>
	/// Applies the interaction to each unit from CollisionManager.GetEntitiesBehind with the given
	/// width and height, and returns that list.
	/// </summary>
	public static System.Collections.Generic.List<IAttackerUnit> InteractAllAround(IAttackerUnit entity, float width, float height, int[] checkCollisionTypes, int[] excludeTypes)
	{
		System.Collections.Generic.List<IAttackerUnit> list = CollisionManager.GetEntitiesBehind(entity, width, height, checkCollisionTypes);
		if (list.Count > 0)
		{
			foreach (IAttackerUnit target in list)
			{
				ApplyInteraction(entity, target, excludeTypes);
			}
		}
		return list;
	}
	
	/// <summary>
	/// Applies the interaction to each unit from CollisionManager.GetEntitiesAhead with the given
	/// width and height, and returns that list.
	/// </summary>
	public static System.Collections.Generic.List<IAttackerUnit> InteractAllNearby(IAttackerUnit entity, float width, float height, int[] checkCollisionTypes, int[] excludeTypes)
	{
		System.Collections.Generic.List<IAttackerUnit> list = CollisionManager.GetEntitiesAhead(entity, width, height, checkCollisionTypes);
		if (list.Count > 0)
		{
			foreach (IAttackerUnit target in list)
			{
				ApplyInteraction(entity, target, excludeTypes);
			}
		}
		return list;
	}
	
	/// <summary>
	/// Runs the effects of entity on other in a fixed order. A block acts only when excludeTypes
	/// contains its tag, the target's class rule lists that tag, and each unit casts to the
	/// interface the block needs. So excludeTypes names the effects that may run. Most rolls pass
	/// when UnityEngine.Random.value is below a computed chance: a chance at or below zero never
	/// passes, one above one always does, and 0.3 passes for draws below 0.3.
	/// </summary>
	public static void ApplyInteraction(IAttackerUnit entity, IAttackerUnit other, int[] excludeTypes)
	{
		// Either unit being null ends the call with no effect.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(entity, null) || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(other, null))
		{
			return;
		}
		if (!entity.IsAlive())
		{
			return;
		}
		// A target that is already dead gets no effects at all. The later tests for a target that
		// is not alive, in the Tag03 and Tag25 blocks, can therefore only match a target that died
		// earlier in this same call.
		if (!other.IsAlive())
		{
			return;
		}
		// True when the entity's x is smaller than the target's, and false when the two are equal.
		// It is the only directional input passed to the target's side-dependent getters, such as
		// shield, defense, resistance, block, flinch and flash.
		bool entityToRight = entity.GetPosition().x < other.GetPosition().x;
		// Set once the Tag40 block has passed an attack to the target. It suppresses the Tag05
		// shield roll further down.
		bool attackHandled = false;
		// Starts true and can change only inside the Tag01 block. When Tag01 is not requested, or
		// its casts fail, it stays true and the Tag04 block can still run.
		bool hitValid = true;
		// Set by the Tag48 block. It forces hitValid to false, so IsValid isn't called and Tag04
		// is skipped, and it also skips the Tag45 block.
		bool cooldownReset = false;
		// The target's Freeze call receives the entity's maximum and current life as they stand at
		// this moment, with no random roll.
		if (ContainsTag(excludeTypes, Tag39))
		{
			if (HasRule(other.GetClass(), Tag39))
			{
				ILifeStats lifeStats = entity as ILifeStats;
				IFreezable freezable = other as IFreezable;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(lifeStats, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(freezable, null))
					{
						freezable.Freeze(lifeStats.GetMaxLife(), lifeStats.GetCurrentLife());
					}
				}
			}
		}
		// Passes the entity's three scale values straight to ApplyKnockback, with no roll.
		if (ContainsTag(excludeTypes, Tag27))
		{
			if (HasRule(other.GetClass(), Tag27))
			{
				IStatScaling scaling = entity as IStatScaling;
				IKnockback knockback = other as IKnockback;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(scaling, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(knockback, null))
					{
						knockback.ApplyKnockback(scaling.GetBaseScale(), scaling.GetBonusScale(), scaling.GetKnockbackScale());
					}
				}
			}
		}
		// Ignite receives the entity's boost power and duration, with no roll.
		if (ContainsTag(excludeTypes, Tag28))
		{
			if (HasRule(other.GetClass(), Tag28))
			{
				IBoostStats boost = entity as IBoostStats;
				IBurnable burnable = other as IBurnable;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(boost, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(burnable, null))
					{
						burnable.Ignite(boost.GetBoostPower(), boost.GetBoostDuration());
					}
				}
			}
		}
		// Push receives the entity's base and bonus damage, with no roll.
		if (ContainsTag(excludeTypes, Tag26))
		{
			if (HasRule(other.GetClass(), Tag26))
			{
				IDamageStats damageStats = entity as IDamageStats;
				IPushable pushable = other as IPushable;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(damageStats, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pushable, null))
					{
						pushable.Push(damageStats.GetBaseDamage(), damageStats.GetBonusDamage());
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag07))
		{
			if (HasRule(other.GetClass(), Tag07))
			{
				ISpeedPair speedPair = entity as ISpeedPair;
				ITimeScaled timeScaled = other as ITimeScaled;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(speedPair, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(timeScaled, null))
					{
						// The chance is GetSpeedX itself; with 0.25, a draw below 0.25 sets the
						// target's time scale to GetSpeedY.
						if (!(UnityEngine.Random.value >= speedPair.GetSpeedX()))
						{
							timeScaled.SetTimeScale(speedPair.GetSpeedY());
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag08))
		{
			if (HasRule(other.GetClass(), Tag08))
			{
				IDodgeRoll dodgeRoll = entity as IDodgeRoll;
				IBuffTarget buffTarget = other as IBuffTarget;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(dodgeRoll, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(buffTarget, null))
				{
					// CanRoll makes the decision from the target's side-dependent buff resistance;
					// on success the target gets a buff lasting GetRollDuration.
					if (dodgeRoll.CanRoll(buffTarget.GetBuffResistance(entityToRight)))
					{
						buffTarget.AddBuff(dodgeRoll.GetRollDuration());
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag40))
		{
			if (HasRule(other.GetClass(), Tag40))
			{
				IAttackFactory factory = entity as IAttackFactory;
				IAttackHandler handler = other as IAttackHandler;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(factory, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(handler, null))
					{
						// The attack is created only while the target reports IsBusy. It is handed
						// over only when its damage is above zero; a zero or negative damage
						// leaves attackHandled false, so the Tag05 roll still happens.
						if (handler.IsBusy())
						{
							AttackData createdAttack = factory.CreateAttack(other);
							if (!(createdAttack.GetDamage() <= 0))
							{
								handler.HandleAttack(entity, createdAttack);
								attackHandled = true;
							}
						}
					}
				}
			}
		}
		if (!attackHandled)
		{
			if (ContainsTag(excludeTypes, Tag05))
			{
				if (HasRule(other.GetClass(), Tag05))
				{
					ICooldownTimer cooldownTimer = entity as ICooldownTimer;
					IShieldState shield = other as IShieldState;
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cooldownTimer, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(shield, null))
					{
						// The chance is remaining cooldown minus the target's shield value; 0.5 −
						// 0.2 gives 0.3. On PvP levels it is capped at
						// PvPGeneralLogic.MaxProcChance, and a result at or below zero never
						// passes.
						float shieldChance = cooldownTimer.GetRemaining() - shield.GetShieldValue(entityToRight);
						if (MonoBasicLevel.levelManager.IsPvPLevel())
						{
							shieldChance = UnityEngine.Mathf.Min(shieldChance, PvPGeneralLogic.MaxProcChance);
						}
						if (!(UnityEngine.Random.value >= shieldChance))
						{
							shield.SetShield(cooldownTimer.GetCooldown());
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag36))
		{
			if (HasRule(other.GetClass(), Tag36))
			{
				IHitScorer scorer = entity as IHitScorer;
				IDeflectHandler deflector = other as IDeflectHandler;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(scorer, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(deflector, null))
					{
						float scoreBonus = scorer.GetScoreBonus();
						// The scorer must also implement IComboChain. Otherwise the as-cast gives
						// null, GetNextCombo throws, and every later block in this call is lost.
						IComboChain comboChain = (scorer as IComboChain).GetNextCombo();
						// exp is the score base minus the target's side-dependent deflect chance,
						// so it can be negative. Deflect receives it with the bonus, the entity
						// and the next combo, with no roll.
						float exp = scorer.GetScoreBase() - deflector.GetDeflectChance(entityToRight);
						deflector.Deflect(scoreBonus, exp, entity, comboChain);
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag37))
		{
			if (HasRule(other.GetClass(), Tag37))
			{
				IWeightSource weightSource = entity as IWeightSource;
				IScalable scalable = other as IScalable;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(weightSource, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(scalable, null))
					{
						// SetScale receives the entity's weight. Only Type067 lists Tag37, so this
						// runs only on targets of that type.
						scalable.SetScale(weightSource.GetWeight());
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag42))
		{
			if (HasRule(other.GetClass(), Tag42))
			{
				ILevelStats levelStats = entity as ILevelStats;
				IProjectileFirer firer = other as IProjectileFirer;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(levelStats, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(firer, null))
					{
						// The five level values are read from the entity and passed to Fire in
						// this order, with no roll.
						int levelCount = levelStats.GetLevelCount();
						int maxLevel = levelStats.GetMaxLevel();
						int xp = levelStats.GetXp();
						float progress = levelStats.GetProgress();
						int level = levelStats.GetLevel();
						firer.Fire(levelCount, maxLevel, xp, progress, level);
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag46))
		{
			if (HasRule(other.GetClass(), Tag46))
			{
				IHealthSource healthSource = entity as IHealthSource;
				ISpawnable spawnable = other as ISpawnable;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(healthSource, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(spawnable, null))
				{
					// Spawn runs only while the target is not yet spawned, so a repeated
					// interaction with a spawned target does nothing here.
					if (!spawnable.IsSpawned())
					{
						spawnable.Spawn(healthSource.GetHealth());
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag47))
		{
			if (HasRule(other.GetClass(), Tag47))
			{
				IProjectileStats projectileStats = entity as IProjectileStats;
				IAimTarget aimTarget = other as IAimTarget;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(projectileStats, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(aimTarget, null))
					{
						// The distance is measured from the entity's projectile stats to the
						// target's position. Launch receives it together with speed, direction and
						// lifetime.
						float distance = projectileStats.GetDistanceTo(aimTarget.GetPosition());
						aimTarget.Launch(projectileStats.GetSpeed(), distance, projectileStats.GetDirection(), projectileStats.GetLifetime());
					}
				}
			}
		}
		// Builds one AttackData and lets the nested Tag38, Tag24, Tag22, Tag44, Tag50 and Tag48
		// blocks change it or the flags. Only then is it checked through hitInfo.IsValid. A
		// modifier moved after that check would have no effect on the validated hit.
		if (ContainsTag(excludeTypes, Tag01))
		{
			if (HasRule(other.GetClass(), Tag01))
			{
				IAttackInfo attackInfoSource = entity as IAttackInfo;
				IHitInfoProvider hitInfo = other as IHitInfoProvider;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(attackInfoSource, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(hitInfo, null))
					{
						// GetAttackInfo receives the target. Every nested block below changes this
						// same object.
						AttackData attackInfo = attackInfoSource.GetAttackInfo(other);
						if (ContainsTag(excludeTypes, Tag38))
						{
							if (HasRule(other.GetClass(), Tag38))
							{
								IAttackable attackable = entity as IAttackable;
								Dodger dodger = other as Dodger;
								// Every condition must hold: the attacker is alive, the dodger's
								// min range is above the attack's damage, the dodger's max range
								// is below the attacker's range, and CanAttack is true. The
								// attacker is then reset, damage becomes 1 with hit type 4, and a
								// decapitate effect is spawned.
								if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(attackable, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(dodger, null) && attackable.IsAlive() && !(dodger.GetMinRange() <= attackInfo.GetDamage()) && !(dodger.GetMaxRange() >= attackable.GetRange()) && attackable.CanAttack())
								{
									attackable.Reset();
									attackInfo.SetDamage(1f);
									attackInfo.SetHitType(4);
									// The effect's position is the target's position plus
									// NPCData.GetHeadOffset for the target's class. The particle
									// manager is also told whether the target is a player.
									Vector3 headPosition = other.GetPosition() + NPCData.GetHeadOffset(other.GetClass());
									MonoBasicLevel.levelManager.GetParticleManager().AddDecapitateEffect(headPosition, other.IsPlayer());
								}
							}
						}
						if (ContainsTag(excludeTypes, Tag24))
						{
							if (HasRule(other.GetClass(), Tag24))
							{
								IEnergySource energy = entity as IEnergySource;
								IManaSource mana = other as IManaSource;
								if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(energy, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mana, null))
								{
									// The chance is energy minus mana; 0.4 − 0.1 passes on draws
									// below 0.3. On success damage becomes 1 with hit type 4, as
									// in the Tag38 block, so the Tag44 and Tag50 multipliers then
									// scale from 1.
									if (!(UnityEngine.Random.value >= energy.GetEnergy() - mana.GetMana()))
									{
										attackInfo.SetDamage(1f);
										attackInfo.SetHitType(4);
										Vector3 killPosition = other.GetPosition() + NPCData.GetHeadOffset(other.GetClass());
										MonoBasicLevel.levelManager.GetParticleManager().AddInstantKillEffect(killPosition, other.IsPlayer());
									}
								}
							}
						}
						if (ContainsTag(excludeTypes, Tag22))
						{
							if (HasRule(other.GetClass(), Tag22))
							{
								Blinded blinded = entity as Blinded;
								Blinder blinder = other as Blinder;
								// Runs only while the blinder reports IsDeflecting. The chance is
								// the entity's blind chance minus the target's blind resistance,
								// and success changes only the target, not attackInfo.
								if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(blinded, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(blinder, null) && blinder.IsDeflecting())
								{
									if (!(UnityEngine.Random.value >= blinded.GetBlindChance() - blinder.GetBlindResistance()))
									{
										blinder.Blind();
									}
								}
							}
						}
						if (ContainsTag(excludeTypes, Tag44))
						{
							if (HasRule(other.GetClass(), Tag44))
							{
								IDurabilitySource durability = entity as IDurabilitySource;
								IComboCounter comboCounter = other as IComboCounter;
								if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(durability, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(comboCounter, null))
								{
									// Damage is multiplied by 1 + durability × combo count; 0.1 ×
									// 5 gives 0.5, so 20 damage becomes 30. A combo count of zero
									// leaves damage unchanged.
									float comboBonus = durability.GetDurability() * comboCounter.GetComboCount();
									attackInfo.SetDamage(attackInfo.GetDamage() * (1f + comboBonus));
								}
							}
						}
						if (ContainsTag(excludeTypes, Tag50))
						{
							if (HasRule(other.GetClass(), Tag50))
							{
								IAggroSource aggro = entity as IAggroSource;
								IGuardable guardable = other as IGuardable;
								if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(aggro, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(guardable, null) && guardable.CanGuardAgainst(entity))
								{
									// Multiplies damage by 1 + aggro range after the Tag44 factor,
									// so the two compound: 30 damage with aggro 0.5 becomes 45.
									// Hit type 3 overwrites any 4 set above, and Guard is called
									// only when CanGuardAgainst accepts the entity.
									attackInfo.SetDamage((1f + aggro.GetAggroRange()) * attackInfo.GetDamage());
									attackInfo.SetHitType(3);
									guardable.Guard();
								}
							}
						}
						if (ContainsTag(excludeTypes, Tag48))
						{
							if (HasRule(other.GetClass(), Tag48))
							{
								// The roles are reversed here: the target supplies the cooldown
								// and the entity supplies the reload.
								ICooldownHandler cooldownHandler = other as ICooldownHandler;
								IReloadable reloadable = entity as IReloadable;
								if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cooldownHandler, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(reloadable, null))
								{
									// When the target reports it is cooling down for the entity's
									// reload readiness and reload time, the target's cooldown is
									// reset, the entity reloads and cooldownReset is raised.
									if (cooldownHandler.IsCoolingDown(reloadable.IsReloadReady(), reloadable.GetReloadTime()))
									{
										cooldownReset = true;
										cooldownHandler.ResetCooldown();
										reloadable.Reload();
									}
								}
							}
						}
						// After a reset, hitInfo.IsValid isn't called at all. Otherwise its answer
						// decides whether the Tag04 block runs later.
						if (cooldownReset)
						{
							hitValid = false;
						}
						else
						{
							hitValid = hitInfo.IsValid(entity, attackInfo);
						}
					}
				}
				// These six blocks sit inside the Tag01 rule check but outside the interface
				// checks, so they run even when the attack object was never built. Each re-reads
				// other.IsAlive(), so a target that is no longer alive after validation gets none
				// of them.
				if (ContainsTag(excludeTypes, Tag12))
				{
					if (HasRule(other.GetClass(), Tag12))
					{
						if (other.IsAlive())
						{
							ISwappable swappable = other as ISwappable;
							IWeaknessSource weakness = entity as IWeaknessSource;
							if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(swappable, null))
							{
								if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(weakness, null))
								{
									// The chance is a product: the entity's weakness factor × the
									// target's swap cooldown; 0.5 × 0.4 = 0.2 passes on draws
									// below 0.2. A zero on either side makes it fail.
									if (!(UnityEngine.Random.value >= weakness.GetWeaknessFactor() * swappable.GetSwapCooldown()))
									{
										swappable.Swap();
									}
								}
							}
						}
					}
				}
				if (ContainsTag(excludeTypes, Tag33))
				{
					if (HasRule(other.GetClass(), Tag33))
					{
						if (other.IsAlive())
						{
							IPausable pausable = other as IPausable;
							ICritMultiplier critMultiplier = entity as ICritMultiplier;
							if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pausable, null))
							{
								if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(critMultiplier, null))
								{
									// The same product roll, using the entity's multiplier × the
									// target's pause time.
									if (!(UnityEngine.Random.value >= critMultiplier.GetMultiplier() * pausable.GetPauseTime()))
									{
										pausable.Pause();
									}
								}
							}
						}
					}
				}
				if (ContainsTag(excludeTypes, Tag41))
				{
					if (HasRule(other.GetClass(), Tag41))
					{
						if (other.IsAlive())
						{
							IAttackResponder responder = other as IAttackResponder;
							IRegenSource regen = entity as IRegenSource;
							if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(responder, null))
							{
								if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(regen, null))
								{
									// The chance is the target's response delay alone. The entity
									// only has to implement IRegenSource to qualify, and
									// OnAttacked receives the entity.
									if (!(UnityEngine.Random.value >= responder.GetResponseDelay()))
									{
										responder.OnAttacked(entity);
									}
								}
							}
						}
					}
				}
				if (ContainsTag(excludeTypes, Tag29))
				{
					if (HasRule(other.GetClass(), Tag29))
					{
						if (other.IsAlive())
						{
							IHitReceiver hitReceiver = other as IHitReceiver;
							ICritChance critChance = entity as ICritChance;
							if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(hitReceiver, null))
							{
								if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(critChance, null))
								{
									// The chance is the entity's crit chance × the target's hit
									// strength; on success OnHit receives the entity.
									if (!(UnityEngine.Random.value >= critChance.GetCritChance() * hitReceiver.GetHitStrength()))
									{
										hitReceiver.OnHit(entity);
									}
								}
							}
						}
					}
				}
				if (ContainsTag(excludeTypes, Tag30))
				{
					if (HasRule(other.GetClass(), Tag30))
					{
						if (other.IsAlive())
						{
							IAttackCaster caster = other as IAttackCaster;
							ISpeedSource speedSource = entity as ISpeedSource;
							if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(caster, null))
							{
								if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(speedSource, null))
								{
									// The chance is the entity's base speed × the target's cast
									// time; on success Cast receives the entity.
									if (!(UnityEngine.Random.value >= speedSource.GetBaseSpeed() * caster.GetCastTime()))
									{
										caster.Cast(entity);
									}
								}
							}
						}
					}
				}
				if (ContainsTag(excludeTypes, Tag31))
				{
					if (HasRule(other.GetClass(), Tag31))
					{
						if (other.IsAlive())
						{
							IPatrolable patrolable = other as IPatrolable;
							ISightSource sightSource = entity as ISightSource;
							if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(patrolable, null))
							{
								if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(sightSource, null))
								{
									// The chance is the entity's sight range × the target's patrol
									// radius; on success the target patrols.
									if (!(UnityEngine.Random.value >= sightSource.GetSightRange() * patrolable.GetPatrolRadius()))
									{
										patrolable.Patrol();
									}
								}
							}
						}
					}
				}
			}
		}
		// This block runs whatever the Tag01 block decided about validity.
		if (ContainsTag(excludeTypes, Tag02))
		{
			if (HasRule(other.GetClass(), Tag02))
			{
				IAttackBuilder builder = entity as IAttackBuilder;
				IAttackValidator validator = other as IAttackValidator;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(builder, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(validator, null))
					{
						// Runs when 1 − build time × hit limit is below the target's max range,
						// with no random draw. Build time 0.2 and hit limit 2 give 0.6, which
						// passes for a max range of 1.
						if (!(1f - builder.GetBuildTime() * validator.GetHitLimit() >= validator.GetMaxRange()))
						{
							// The built attack uses the target's min range and is checked through
							// the target's IsValid, separately from the Tag01 attack.
							AttackData builtAttack = builder.BuildAttack(validator.GetMinRange(), other);
							validator.IsValid(entity, builtAttack);
						}
					}
				}
			}
		}
		// Skipped whenever the Tag48 block reset a cooldown in this call.
		if (!cooldownReset)
		{
			if (ContainsTag(excludeTypes, Tag45))
			{
				if (HasRule(other.GetClass(), Tag45))
				{
					ITargetable targetable = entity as ITargetable;
					IHitTest hitTest = other as IHitTest;
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(targetable, null))
					{
						if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(hitTest, null))
						{
							// TestHit receives the visibility answer for the target, the entity's
							// distance and height, and a fixed 1.
							bool toRight = targetable.IsTargetVisible(other);
							float v0x = targetable.GetDistance();
							float hSpeed = targetable.GetHeight();
							hitTest.TestHit(toRight, v0x, hSpeed, 1);
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag34))
		{
			if (HasRule(other.GetClass(), Tag34))
			{
				Fearable fearable = entity as Fearable;
				Fearer fearer = other as Fearer;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(fearable, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(fearer, null))
					{
						// The target must report IsImpacting. The entity supplies the fear attack
						// built for the target, and the target's OnFeared receives it together
						// with the entity.
						if (fearer.IsImpacting())
						{
							AttackData fearAttack = fearable.GetFearAttack(other);
							fearer.OnFeared(entity, fearAttack);
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag35))
		{
			if (HasRule(other.GetClass(), Tag35))
			{
				Charmable charmable = entity as Charmable;
				Charmer charmer = other as Charmer;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(charmable, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(charmer, null))
					{
						// The target must have stamina. Its OnHitByRanged receives the entity and
						// the charm attack the entity builds for it.
						if (charmer.HasStamina())
						{
							AttackData charmAttack = charmable.GetCharmAttack(other);
							charmer.OnHitByRanged(entity, charmAttack);
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag43))
		{
			if (HasRule(other.GetClass(), Tag43))
			{
				IAttackResolver resolver = entity as IAttackResolver;
				IAttackDispatcher dispatcher = other as IAttackDispatcher;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(resolver, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(dispatcher, null))
					{
						// Dispatch receives the resolved count, the entity and the resolved
						// attack, with no roll.
						int level = resolver.GetResolvedCount();
						AttackData resolvedAttack = resolver.GetResolvedAttack(other);
						dispatcher.Dispatch(level, entity, resolvedAttack);
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag13))
		{
			if (HasRule(other.GetClass(), Tag13))
			{
				IAttackSource attackSource = entity as IAttackSource;
				IAttackResultHandler resultHandler = other as IAttackResultHandler;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(attackSource, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(resultHandler, null))
					{
						AttackData sourceAttack = attackSource.GetAttackData(other);
						// Damage is scaled by the entity's attack range before AcceptsOwner is
						// asked, so 10 × 1.5 gives 15. OnAttackResult then runs only for an
						// accepted owner id.
						sourceAttack.SetDamage(sourceAttack.GetDamage() * attackSource.GetAttackRange());
						if (resultHandler.AcceptsOwner(sourceAttack.GetOwnerId()))
						{
							resultHandler.OnAttackResult(sourceAttack);
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag23))
		{
			if (HasRule(other.GetClass(), Tag23))
			{
				ISpeedStats speedStats = entity as ISpeedStats;
				IAimPoint aimPoint = other as IAimPoint;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(speedStats, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(aimPoint, null))
					{
						// The chance is the entity's max move speed minus the target's thunder
						// resistance.
						if (!(UnityEngine.Random.value >= speedStats.GetMaxMoveSpeed() - aimPoint.GetThunderResistance()))
						{
							float targetX = aimPoint.GetPosition().x;
							float targetZ = aimPoint.GetPosition().z;
							// Spawns at the target's x shifted by +5 for a player entity and −5
							// otherwise, and the int cast truncates toward zero: x 12.7 gives 17
							// for a player and 7 otherwise. The entity must also implement
							// IComboChain; the next combo is passed as BasicPlayer, which gives
							// null when it isn't one.
							PlayerElectThunder playerElectThunder = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnPlayerElectThunder((int)(targetX + (!entity.IsPlayer() ? -5 : 5)), (int)targetZ, speedStats.GetSprintSpeed(), PlayerElectThunder.ThunderRange, PlayerElectThunder.ThunderHeight, speedStats.GetLevel(), (speedStats as IComboChain).GetNextCombo() as BasicPlayer);
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag14))
		{
			if (HasRule(other.GetClass(), Tag14))
			{
				IMovementStats movement = entity as IMovementStats;
				IDefenseModifier defense = other as IDefenseModifier;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(movement, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(defense, null))
					{
						// The chance is the entity's move speed minus the target's side-dependent
						// defense. On success ApplyDefense receives turn speed, acceleration and
						// level.
						if (!(UnityEngine.Random.value >= movement.GetMoveSpeed() - defense.GetDefenseValue(entityToRight)))
						{
							defense.ApplyDefense(movement.GetTurnSpeed(), movement.GetAcceleration(), movement.GetLevel());
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag21))
		{
			if (HasRule(other.GetClass(), Tag21))
			{
				IRangeProvider rangeProvider = entity as IRangeProvider;
				IResistHandler resist = other as IResistHandler;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(rangeProvider, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(resist, null))
					{
						// The chance is the entity's range minus the target's side-dependent
						// resistance. On success ApplyResistance receives the minimum range,
						// maximum range and level.
						if (!(UnityEngine.Random.value >= rangeProvider.GetRange() - resist.GetResistance(entityToRight)))
						{
							resist.ApplyResistance(rangeProvider.GetMinimumRange(), rangeProvider.GetMaximumRange(), rangeProvider.GetLevel());
						}
					}
				}
			}
		}
		// Skipped only when the Tag01 block cleared hitValid, either through a cooldown reset or
		// because IsValid returned false.
		if (hitValid)
		{
			if (ContainsTag(excludeTypes, Tag04))
			{
				if (HasRule(other.GetClass(), Tag04))
				{
					IProjectileLauncher launcher = entity as IProjectileLauncher;
					IBlockable blockable = other as IBlockable;
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(launcher, null))
					{
						if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(blockable, null))
						{
							// CanLaunch decides from the target's side-dependent block amount. On
							// success Block receives the fire rate and projectile speed.
							if (launcher.CanLaunch(blockable.GetBlockAmount(entityToRight)))
							{
								blockable.Block(launcher.GetFireRate(), launcher.GetProjectileSpeed());
							}
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag16))
		{
			if (HasRule(other.GetClass(), Tag16))
			{
				IRecoilStats recoil = entity as IRecoilStats;
				IImpactHandler impact = other as IImpactHandler;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(recoil, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(impact, null))
					{
						// The chance is recoil x minus the target's side-dependent impact force.
						// On success Impact receives recoil y and recovery.
						if (!(UnityEngine.Random.value >= recoil.GetRecoilX() - impact.GetImpactForce(entityToRight)))
						{
							impact.Impact(recoil.GetRecoilY(), recoil.GetRecoilRecovery());
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag17))
		{
			if (HasRule(other.GetClass(), Tag17))
			{
				IDamageCurve curve = entity as IDamageCurve;
				IStaminaCost stamina = other as IStaminaCost;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(curve, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(stamina, null))
					{
						// The chance is the curve start minus the target's side-dependent stamina
						// cost. On success SpendStamina receives the curve end and speed.
						if (!(UnityEngine.Random.value >= curve.GetCurveStart() - stamina.GetStaminaCost(entityToRight)))
						{
							stamina.SpendStamina(curve.GetCurveEnd(), curve.GetCurveSpeed());
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag15))
		{
			if (HasRule(other.GetClass(), Tag15))
			{
				ISkillStats skill = entity as ISkillStats;
				ISlowable slowable = other as ISlowable;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(skill, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(slowable, null))
					{
						// The chance is skill power minus the target's side-dependent slow
						// resistance. On success Slow receives cost, cooldown and level.
						if (!(UnityEngine.Random.value >= skill.GetSkillPower() - slowable.GetSlowResistance(entityToRight)))
						{
							slowable.Slow(skill.GetSkillCost(), skill.GetSkillCooldown(), skill.GetSkillLevel());
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag06))
		{
			if (HasRule(other.GetClass(), Tag06))
			{
				IDrainable drainable = entity as IDrainable;
				IAttackTrigger trigger = other as IAttackTrigger;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(drainable, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(trigger, null))
					{
						// The chance is the entity's drain rate alone; on success Trigger receives
						// the entity.
						if (!(UnityEngine.Random.value >= drainable.GetDrainRate()))
						{
							trigger.Trigger(entity);
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag03))
		{
			if (HasRule(other.GetClass(), Tag03))
			{
				IEffectHost effectHost = entity as IEffectHost;
				IEffectEvaluator evaluator = other as IEffectEvaluator;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(effectHost, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(evaluator, null))
					{
						// The effect runs only when the host's active state is the opposite of the
						// target's alive state: an inactive host with a living target, or an active
						// host with a target no longer alive.
						if ((!effectHost.IsActive() && other.IsAlive()) || (effectHost.IsActive() && !other.IsAlive()))
						{
							// The range passed to IsInRange depends on whether the host is active.
							// After the effect is applied, the evaluator is also registered on the
							// host through AddEffect.
							if (effectHost.IsInRange(evaluator.GetEffectRange(effectHost.IsActive())))
							{
								evaluator.ApplyEffect(effectHost.GetLevel(), effectHost.GetPower(), effectHost.GetDuration());
								effectHost.AddEffect(evaluator);
							}
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag10))
		{
			if (HasRule(other.GetClass(), Tag10))
			{
				IArmorSource armor = entity as IArmorSource;
				IPoisonable poisonable = other as IPoisonable;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(armor, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(poisonable, null))
					{
						// RestoreAmmoRatio receives the entity's ammo ratio, with no roll and no
						// alive check.
						poisonable.RestoreAmmoRatio(armor.GetAmmoRatio());
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag09))
		{
			if (HasRule(other.GetClass(), Tag09))
			{
				IAimSource aimSource = entity as IAimSource;
				IStunnable stunnable = other as IStunnable;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(aimSource, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(stunnable, null))
					{
						// A zero heal ratio or zero heal value skips the matching HP restore. Each one
						// applies independently.
						if (aimSource.GetHealRatio() != 0)
						{
							stunnable.RestoreHpRatio(aimSource.GetHealRatio());
						}
						if (aimSource.GetHealValue() != 0)
						{
							stunnable.RestoreHp(aimSource.GetHealValue());
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag18))
		{
			if (HasRule(other.GetClass(), Tag18))
			{
				IDepthStats depth = entity as IDepthStats;
				IFlinchHandler flinch = other as IFlinchHandler;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(depth, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(flinch, null))
					{
						// The chance is depth minus the target's side-dependent flinch value,
						// capped at PvPGeneralLogic.MaxProcChance on PvP levels. The same pattern
						// is used for the Tag05 shield and the Tag19 flash.
						float flinchChance = depth.GetDepth() - flinch.GetFlinchValue(entityToRight);
						if (MonoBasicLevel.levelManager.IsPvPLevel())
						{
							flinchChance = UnityEngine.Mathf.Min(flinchChance, PvPGeneralLogic.MaxProcChance);
						}
						if (!(UnityEngine.Random.value >= flinchChance))
						{
							flinch.Flinch(depth.GetFlinchDuration());
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag19))
		{
			if (HasRule(other.GetClass(), Tag19))
			{
				IPositionStats positionStats = entity as IPositionStats;
				IFlashable flashable = other as IFlashable;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(positionStats, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(flashable, null))
					{
						// The chance is position x minus the target's side-dependent flash value,
						// with the same PvP cap. On success Flash receives position y.
						float flashChance = positionStats.GetPositionX() - flashable.GetFlashValue(entityToRight);
						if (MonoBasicLevel.levelManager.IsPvPLevel())
						{
							flashChance = UnityEngine.Mathf.Min(flashChance, PvPGeneralLogic.MaxProcChance);
						}
						if (!(UnityEngine.Random.value >= flashChance))
						{
							flashable.Flash(positionStats.GetPositionY());
						}
					}
				}
			}
		}
		// Explode runs only on a target that is no longer alive at this point, after all earlier
		// effects have applied.
		if (!other.IsAlive())
		{
			if (ContainsTag(excludeTypes, Tag25))
			{
				if (HasRule(other.GetClass(), Tag25))
				{
					IUnitStats unitStats = entity as IUnitStats;
					IExplodable explodable = other as IExplodable;
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(unitStats, null))
					{
						if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(explodable, null))
						{
							// Explode receives the entity's attack power, defense power and level,
							// with no roll.
							explodable.Explode(unitStats.GetAttackPower(), unitStats.GetDefensePower(), unitStats.GetLevel());
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag20))
		{
			if (HasRule(other.GetClass(), Tag20))
			{
				IBleedSource bleed = entity as IBleedSource;
				ILookTarget lookTarget = other as ILookTarget;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(bleed, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(lookTarget, null))
					{
						// The chance is the entity's bleed rate minus the target's bleed
						// resistance, and the new NPC is placed at the target's look position
						// truncated to ints.
						if (!(UnityEngine.Random.value >= bleed.GetBleedRate() - lookTarget.GetBleedResistance()))
						{
							float targetX = lookTarget.GetLookPosition().x;
							float targetZ = lookTarget.GetLookPosition().z;
							// The drop list holds ItemDropCommon three times, ItemDropUncommon
							// twice and ItemDropRare once, in that order. It is passed to SpawnNpc
							// for NPCData.Npc60Id.
							System.Collections.Generic.List<int> dropTypes = new System.Collections.Generic.List<int>();
							dropTypes.Add(StaticObjectData.ItemDropCommon);
							dropTypes.Add(StaticObjectData.ItemDropCommon);
							dropTypes.Add(StaticObjectData.ItemDropUncommon);
							dropTypes.Add(StaticObjectData.ItemDropCommon);
							dropTypes.Add(StaticObjectData.ItemDropUncommon);
							dropTypes.Add(StaticObjectData.ItemDropRare);
							int npcId = MonoBasicLevel.levelManager.GetNpcManager().SpawnNpc(NPCData.Npc60Id, (int)targetX, (int)targetZ, true, null, dropTypes, 0);
							// Only a target that is a BaseNPC is vanished and despawned; any other
							// target stays in place next to the new NPC.
							if (other as BaseNPC != null)
							{
								(other as BaseNPC).Vanish();
								(other as BaseNPC).Despawn();
							}
						}
					}
				}
			}
		}
		if (ContainsTag(excludeTypes, Tag49))
		{
			if (HasRule(other.GetClass(), Tag49))
			{
				Pinnable pinnable = entity as Pinnable;
				IResettable resettable = other as IResettable;
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pinnable, null))
				{
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(resettable, null))
					{
						// The last block of the call: a Pinnable entity resets an IResettable
						// target's state after every other effect has run, with no roll.
						resettable.ResetState();
					}
				}
			}
		}
	}
}
