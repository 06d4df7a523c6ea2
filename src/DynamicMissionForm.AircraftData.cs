/*
 * Fills in per-aircraft settings from a dotted class path, a requested loadout type and an
 * integer. The constructor takes the text after the last dot as the key of one large string
 * switch. Each matched case writes a display designation, a role (Plane), a flyable flag, one of
 * four skill templates, a loadout string, an optional detonator string and usually a range. Most
 * cases set a base loadout first and then override it according to the loadout type, and some
 * cases first let the integer pick between two base loadouts by comparing it with 50. A key that
 * no case lists keeps the field initializers below and the 500 range set at the start of the
 * constructor.
 */
using System;
using System.Linq;

namespace il2dover
{
    public partial class DynamicMissionForm
    {
        internal partial class AircraftData
        {
            /// <summary>
            /// Eight space-separated values, the same shape as the four local skill templates in
            /// the constructor. Field initializers run before the constructor body, so this value
            /// survives only when the outer switch matches no case. Every listed case replaces it.
            /// </summary>
            internal string skill = "0.3 0.3 0.3 0.3 0.3 0.3 0.3 0.3";
            /// <summary>
            /// Kept only for keys no case lists, since every case assigns its own loadout. Loadouts
            /// are space-separated tokens whose count differs from one aircraft to another (one
            /// token for most fighters, up to nine for the He-111H-6 keys), so a token string from
            /// one case cannot be reused for another.
            /// </summary>
            internal string loadout = "1";
            /// <summary>
            /// Each case resets this to the empty string before it may set one, so within this
            /// constructor an empty string means that no detonator was chosen. When a detonator is
            /// set, it is a dotted bomb class name followed by three numbers.
            /// </summary>
            internal string detonator = "";
            /// <summary>
            /// Callers must pass a non-null classAir, because the LastIndexOf call below
            /// dereferences it. rnd100 is read only where a case compares it with 50, so its value
            /// does not matter for the many cases that never look at it. loadouttype is compared
            /// with LoadoutType members only; a member no case names leaves that case's base
            /// loadout in place.
            /// </summary>
            internal AircraftData(string classAir, LoadoutType loadouttype, int rnd100)
            {
                this.classAir = classAir;
                this.loadouttype = loadouttype;
                // Base range, written before the switch so that cases with no range line of their
                // own keep it. That covers the Gladiator, every Hurricane key, every Spitfire key
                // and any unmatched key. The cases that set a range overwrite this value.
                range = 500;
                // Four fixed skill templates, each holding eight values like the field default.
                // skillf goes to the single-seat fighter and fighter-bomber cases and the Tiger
                // Moth. skillff goes to the twin-engine fighters, the Anson, the Defiant and the
                // Bf-108. skillb is used only by the Ju-87 case, and skillt by the bombers,
                // torpedo bombers and flying boats.
                string skillf = "1 0.26 0.26 0.35 0.89 0.99 0.47 0.47";
                string skillff = "1 0.26 0.52 0.30 0.89 0.99 0.57 0.57";
                string skillb = "1 0.26 0.52 0.40 0.89 0.99 0.57 0.89";
                string skillt = "1 0.26 0.75 0.25 0.89 0.99 0.57 0.89";
                // LastIndexOf returns -1 when there is no dot, and adding 1 turns that into index
                // 0, so a dotless name is used whole. For example "a.b.GladiatorMkII" yields
                // "GladiatorMkII". A name ending in a dot yields an empty string, which no case
                // matches.
                string designationact = classAir.Substring(classAir.LastIndexOf('.') + 1);
                // A C# string switch compares ordinally and is case-sensitive, so "cr42" would not
                // reach the "CR42" case. There is no default branch, so an unknown key silently
                // keeps the field defaults. Several groups of keys share one case body, and a body
                // may then check designationact again to treat individual keys differently.
                switch (designationact)
                {
                    //DH-82 Tiger Moth
                    case "DH82A":
                    case "DH82A-1":
                    case "DH82A-2":
                    case "DH82A_1940":
                    case "DH82A_Trop":
                        designation = "Tiger Moth";
                        Plane = PlaneType.TRAINER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        // The five Tiger Moth keys share their role and skill, but this inner
                        // switch on the same key splits their loadouts into three groups.
                        switch (designationact)
                        {
                            case "DH82A-1":
                            case "DH82A-2":
                                loadout = "1 2";
                                // The base "1 2" is written first and only Default overrides it.
                                // Bomb, Antiship, AntiSub, Dive and LowLevel therefore all keep "1
                                // 2", and only LowLevel also gets a detonator on the next line.
                                if (loadouttype == LoadoutType.Default) loadout = "1";
                                if (loadouttype == LoadoutType.LowLevel) detonator = "Bomb.Bomb_GP_20lb_MkIII 0 30 11";
                                break;
                            case "DH82A_1940":
                                // The DH82A_1940 key starts from the single token "2" instead of
                                // "1 2". As with the -1 and -2 keys, only Default changes it to
                                // "1", and only LowLevel adds a detonator.
                                loadout = "2";
                                if (loadouttype == LoadoutType.Default) loadout = "1";
                                if (loadouttype == LoadoutType.LowLevel) detonator = "Bomb.Bomb_GP_20lb_MkIII 0 30 11";
                                break;
                            default:
                                // Reached by "DH82A" and "DH82A_Trop". For these keys, any loadout
                                // type other than Default leaves an empty loadout.
                                loadout = "1";
                                if (loadouttype != LoadoutType.Default) loadout = "";
                                break;
                        }
                        // Set after the inner switch, so all five Tiger Moth keys get 480 no
                        // matter which inner branch ran.
                        range = 480;
                        break;
                    // Gladiator Mk II
                    case "GladiatorMkII":
                    case "GladiatorMkII_trop":
                        designation = "Gladiator MkII";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;
                        detonator = "";
                        // The Gladiator keeps "1 1" only for Default, and any other type clears
                        // it. No range is set in this case, so it keeps the base 500.
                        loadout = "1 1";
                        if (loadouttype != LoadoutType.Default)
                        {
                            loadout = "";
                        }
                        break;
                    //Hurricane Mk I
                    case "HurricaneMkI_dH5-20":
                    case "HurricaneMkI_dH5-20_100oct":
                    case "HurricaneMkI":
                    case "HurricaneMkI_100oct":
                    case "HurricaneMkI_100oct-NF":
                    case "HurricaneMkI_FB":
                    case "HurricaneMkI_FB-Trop":
                        designation = "Hurricane MkI";
                        Plane = PlaneType.FIGHTER;
                        // The -NF key is reclassified here, before the fighter-bomber test.
                        // Because it is not one of the two FB keys, it then continues to the
                        // general path below with loadout "1".
                        if (designationact.Equals("HurricaneMkI_100oct-NF")) Plane = PlaneType.NIGHTFIGHTER;
                        // The two FB keys take this block and leave through the break inside it.
                        // This skips the general assignments that follow, so the FB loadout rules
                        // stay separate from the plain Hurricane rules.
                        if (designationact.Equals("HurricaneMkI_FB") || designationact.Equals("HurricaneMkI_FB-Trop")) // They could do low level but nothing dedicated
                        {
                            Plane = PlaneType.FIGHTERBOMBER;
                            flyable = true; // Wingmen are AI
                            skill = skillf;
                            detonator = "";
                            if (loadouttype == LoadoutType.LowLevel)
                            {
                                // Only LowLevel gets a detonator. Bomb, Dive, Antiship and AntiSub
                                // keep the loadout "1 1" set next, but have no detonator.
                                detonator = "Bomb.Bomb_GP_40lb_MkIII 0 30 1";
                            }
                            loadout = "1 1";
                            // Worked case: an FB key with Dive ends with loadout "1 1" and an
                            // empty detonator, while the same key with Default ends with "1 0".
                            if (loadouttype == LoadoutType.Default) loadout = "1 0";
                            break;
                        }
                        // The general Hurricane MkI path, reached by the five keys that are not
                        // FB, including the -NF key. Here a non-Default type clears the loadout
                        // instead of choosing bombs.
                        flyable = true; // Wingmen are AI
                        skill = skillf;
                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default)
                        {
                            loadout = "";
                        }
                        break;
                    //Hurricane Mk II
                    case "HurricaneMkIIa":
                    case "HurricaneMkIIaTrop":
                        // Both MkIIa keys behave like the general MkI path: "1" for Default, and
                        // an empty loadout for anything else.
                        designation = "Hurricane MkIIa";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;
                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default)
                        {
                            loadout = "";
                        }
                        break;
                    case "HurricaneMkIIb":
                    case "HurricaneMkIIb-Late":
                    case "HurricaneMkIIbTrop":
                    case "HurricaneMkIIbTrop-Late":
                        designation = "Hurricane MkIIb";
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;
                        detonator = "";
                        loadout = "1 1";
                        // rnd100 chooses the base loadout. For example, 51 gives "1 3" and 50
                        // gives "1 1". The switch below names six types and replaces the loadout
                        // in each of them, so this pick only survives for a LoadoutType value that
                        // the switch does not list.
                        if (rnd100 > 50)
                        {
                            loadout = "1 3";
                        }
                        switch (loadouttype)
                        {
                            case LoadoutType.Default:
                                loadout = "1 0";
                                break;
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 3";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 3";
                                // Dive is the only branch here that changes both the loadout and
                                // the detonator. LowLevel returns to "1 1", with a lighter bomb
                                // named in its detonator.
                                detonator = "Bomb.Bomb_GP_500lb_MkIV 0 30 11";
                                break;
                            case LoadoutType.LowLevel:
                                loadout = "1 1";
                                detonator = "Bomb.Bomb_GP_250lb_MkIV 0 30 11";
                                break;
                        }
                        break;
                    case "HurricaneMkIIc":
                    case "HurricaneMkIIc-Late":
                    case "HurricaneMkIIc-Trop":
                    case "HurricaneMkIIc-Trop-Late":
                        // The MkIIc keys repeat the MkIIb rules exactly. Only the designation text
                        // differs, so a change to one block probably belongs in the other as well.
                        designation = "Hurricane MkIIc";
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;
                        detonator = "";
                        loadout = "1 1";
                        if (rnd100 > 50)
                        {
                            loadout = "1 3";
                        }
                        switch (loadouttype)
                        {
                            case LoadoutType.Default:
                                loadout = "1 0";
                                break;
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 3";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 3";
                                detonator = "Bomb.Bomb_GP_500lb_MkIV 0 30 11";
                                break;
                            case LoadoutType.LowLevel:
                                loadout = "1 1";
                                detonator = "Bomb.Bomb_GP_250lb_MkIV 0 30 11";
                                break;
                        }
                        break;
                    case "HurricaneMkIId":
                    case "HurricaneMkIId-Trop":
                        designation = "Hurricane MkIId";
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;
                        detonator = "";
                        // The MkIId keys have no branch on loadouttype, so "1" is used for every
                        // loadout type, including Default.
                        loadout = "1";
                        break;
                    // Spitfire Mk Is
                    case "SpitfireMkI":
                    case "SpitfireMkI_100oct":
                    case "SpitfireMkIa":
                    case "SpitfireMkIa_100oct":
                    case "SpitfireMkIIa":
                    case "SpitfireMkIIb":
                    case "SpitfireMkVa":
                    case "SpitfireMkVb":
                    case "SpitfireMkVbLate":
                    case "SpitfireMkVbTrop":
                    case "SpitfireMkVb-HF":
                    case "SpitfireMkVb-HF-Late":
                    case "SpitfireMkVb-HF-Trop":
                        // Starts with the MkI text and then tests prefixes. The tested prefixes do
                        // not overlap, so at most one test matches. For example
                        // "SpitfireMkVb-HF-Trop" matches only "SpitfireMkVb" and becomes "Spitfire
                        // MkVb". "SpitfireMkI_100oct" matches none of them and keeps "Spitfire
                        // MkI".
                        designation = "Spitfire MkI";
                        if (designationact.StartsWith("SpitfireMkIa")) designation = "Spitfire MkIa";
                        if (designationact.StartsWith("SpitfireMkIIa")) designation = "Spitfire MkIIa";
                        if (designationact.StartsWith("SpitfireMkIIb")) designation = "Spitfire MkIIb";
                        if (designationact.StartsWith("SpitfireMkVa")) designation = "Spitfire MkVa";
                        if (designationact.StartsWith("SpitfireMkVb")) designation = "Spitfire MkVb";
                        // All thirteen Spitfire keys share the remaining fields: the fighter role,
                        // "1" for Default, an empty loadout otherwise, and the base range of 500.
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;
                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default)
                        {
                            loadout = "";
                        }
                        break;
                    // Tomahawk Mk II
                    case "TomahawkMkII":
                    case "TomahawkMkII-Late":
                    case "TomahawkMkII-Trop":
                    case "TomahawkMkII-Late-Trop":
                        designation = "Tomahawk MkII";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;
                        // This overrides the base 500. Apart from the range, the Tomahawk follows
                        // the plain fighter pattern.
                        range = 900;
                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default)
                        {
                            loadout = "";
                        }
                        break;
                    // Kittyhawk Mk IA
                    case "KittyhawkMkIA":
                    case "KittyhawkMkIA-Trop":
                        designation = "Kittyhawk MkIA";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;
                        // The Kittyhawk keys follow the same plain fighter pattern, with a range
                        // of 1100.
                        range = 1100;
                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default)
                        {
                            loadout = "";
                        }
                        break;
                    // Martlet Mk III
                    case "MartletMkIII":
                    case "MartletMkIII_Trop":
                        designation = "Martlet MkIII";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;
                        // The Martlet keys follow the same pattern again, with the longest range
                        // among the single-seat fighter cases.
                        range = 1400;
                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default)
                        {
                            loadout = "";
                        }
                        break;
                    //Beaufighter Mk I C
                    case "BeaufighterMkIC":
                    case "BeaufighterMkIC_Trop":
                        designation = "Beaufighter MkIC";
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;
                        range = 2200;
                        detonator = "";
                        // Three tokens. rnd100 above 50 changes the last token from 2 to 3. The
                        // switch below names the same six types as the Hurricane MkIIb case, so in
                        // practice the loadout type decides the result. For example, Default gives
                        // "1 1 0" whatever rnd100 is.
                        loadout = "1 1 2";
                        if (rnd100 > 50)
                        {
                            loadout = "1 1 3";
                        }
                        switch (loadouttype)
                        {
                            case LoadoutType.Default:
                                loadout = "1 1 0";
                                break;
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 3";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 3";
                                detonator = "Bomb.Bomb_GP_500lb_MkIV 0 30 11";
                                break;
                            case LoadoutType.LowLevel:
                                loadout = "1 1 2";
                                detonator = "Bomb.Bomb_GP_250lb_MkIV 0 30 11";
                                break;
                        }
                        break;
                    // Beaufighter Mk I F
                    case "BeaufighterMkIF":
                    case "BeaufighterMkIF_Late":
                    case "BeaufighterMkIF_Late_Trop":
                        designation = "Beaufighter MkIF";
                        // The plain MkIF keys are heavy fighters: "1 1" for Default, and an empty
                        // loadout for any other type.
                        Plane = PlaneType.HEAVYFIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;
                        range = 2200;
                        detonator = "";
                        loadout = "1 1";
                        if (loadouttype != LoadoutType.Default)
                        {
                            loadout = "";
                        }
                        break;
                    case "BeaufighterMkINF":
                    case "BeaufighterMkINF_Late":
                    case "BeaufighterMkINF_Late_Trop":
                        // The night-fighter keys share the MkIF designation text, so only Plane
                        // (NIGHTFIGHTER) separates them from the MkIF keys. All other fields match
                        // the MkIF case.
                        designation = "Beaufighter MkIF";
                        Plane = PlaneType.NIGHTFIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;
                        range = 2200;
                        detonator = "";
                        loadout = "1 1";
                        if (loadouttype != LoadoutType.Default)
                        {
                            loadout = "";
                        }
                        break;
                    // Blenheim Mk I
                    case "BlenheimMkI":
                        designation = "Blenheim MkI";
                        Plane = PlaneType.BOMBER;
                        flyable = false; // Wingmen are AI
                        skill = skillt;
                        detonator = "";
                        // Five tokens. This switch has no Default branch, so with Default the
                        // rnd100 pick stands. For example, rnd100 = 80 gives "1 1 1 1 0", and
                        // rnd100 = 20 gives "1 1 2 1 1". The Bomb group and Dive always get "1 1 1
                        // 1 0".
                        loadout = "1 1 2 1 1";
                        if (rnd100 > 50)
                        {
                            loadout = "1 1 1 1 0";
                        }
                        switch (loadouttype)
                        {
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 1 1 0";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 1 1 0";
                                detonator = "Bomb.Bomb_GP_500lb_MkIV 0 30 11";
                                break;
                            case LoadoutType.LowLevel:
                                loadout = "1 1 2 1 1";
                                detonator = "Bomb.Bomb_GP_250lb_MkIV 0 30 11";
                                break;
                        }
                        range = 2350;
                        break;
                    case "BlenheimMkI_Trop":
                        designation = "Blenheim MkI";
                        Plane = PlaneType.BOMBER;
                        flyable = false; // Wingmen are AI
                        skill = skillt;
                        detonator = "";
                        // The tropical MkI key uses a different pair of base strings than the
                        // plain MkI key. Here the third token is 1 or 3 and the last token is
                        // always 1, so the two keys cannot be merged without changing their
                        // loadouts.
                        loadout = "1 1 1 1 1";
                        if (rnd100 > 50)
                        {
                            loadout = "1 1 3 1 1";
                        }
                        switch (loadouttype)
                        {
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 3 1 1";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 3 1 1";
                                detonator = "Bomb.Bomb_GP_500lb_MkIV 0 30 11";
                                break;
                            case LoadoutType.LowLevel:
                                loadout = "1 1 1 1 1";
                                detonator = "Bomb.Bomb_GP_250lb_MkIV 0 30 11";
                                break;
                        }
                        range = 2350;
                        break;
                    // Blenheim Mk IV
                    case "BlenheimMkIV":
                    case "BlenheimMkIV_Late":
                    case "BlenheimMkIV_Trop":
                    case "BlenheimMkIV_Late_Trop":
                        designation = "Blenheim MkIV";
                        Plane = PlaneType.BOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillt;
                        detonator = "";
                        // The MkIV keys share the tropical MkI base pair and switch rules, except
                        // for LowLevel, which is set below.
                        loadout = "1 1 1 1 1";
                        if (rnd100 > 50)
                        {
                            loadout = "1 1 3 1 1";
                        }
                        switch (loadouttype)
                        {
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 3 1 1";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 3 1 1";
                                detonator = "Bomb.Bomb_GP_500lb_MkIV 0 30 11";
                                break;
                            case LoadoutType.LowLevel:
                                // This LowLevel loadout differs from the MkI keys in both the
                                // third and fifth tokens. It also names a 40lb bomb in the
                                // detonator instead of a 250lb one.
                                loadout = "1 1 4 1 2";
                                detonator = "Bomb.Bomb_GP_40lb_MkIII 0 30 1";
                                break;
                        }
                        range = 2350;
                        break;
                    // Blenheim Mk I F / Mk IV F
                    case "BlenheimMkIF":
                    case "BlenheimMkINF":
                    case "BlenheimMkIVF":
                    case "BlenheimMkIVF_Late":
                    case "BlenheimMkIVNF":
                    case "BlenheimMkIVNF_Late":
                        // Only the MkIV keys keep "Blenheim MkIVF", and every other key in this
                        // group is relabelled "Blenheim MkIF". For example, "BlenheimMkINF" does
                        // not start with "BlenheimMkIV", so it becomes "Blenheim MkIF".
                        designation = "Blenheim MkIVF";
                        if (!designationact.StartsWith("BlenheimMkIV")) designation = "Blenheim MkIF";
                        Plane = PlaneType.HEAVYFIGHTER;
                        // Three keys in this group contain "NF": BlenheimMkINF, BlenheimMkIVNF and
                        // BlenheimMkIVNF_Late. They become night fighters, and the other three
                        // stay heavy fighters.
                        if (designationact.Contains("NF")) Plane = PlaneType.NIGHTFIGHTER;
                        // Computed rather than fixed. The four MkIV keys are flyable, and
                        // BlenheimMkIF and BlenheimMkINF are not.
                        flyable = designationact.StartsWith("BlenheimMkIV");
                        skill = skillff;
                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default)
                        {
                            loadout = "";
                        }
                        range = 2350;
                        break;
                    // Wellington Mk Ia
                    case "WellingtonMkIa":
                    case "WellingtonMkIa_trop":
                        designation = "Wellington MkIa";
                        Plane = PlaneType.BOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillt;
                        detonator = "";
                        // The switch below names only Antiship, AntiSub and LowLevel. Default,
                        // Bomb and Dive therefore keep the rnd100 pick ("1 1 1" or "1 1 2"), and
                        // Dive gets no detonator here.
                        loadout = "1 1 1";
                        if (rnd100 > 50)
                        {
                            loadout = "1 1 2";
                        }
                        switch (loadouttype)
                        {
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 5";
                                break;
                            case LoadoutType.LowLevel:
                                loadout = "1 1 2";
                                detonator = "Bomb.Bomb_GP_250lb_MkIV 0 30 11";
                                break;
                        }
                        range = 4000;
                        break;
                    // Wellington Mk I C
                    case "WellingtonMkIc":
                    case "WellingtonMkIc_t":
                    case "WellingtonMkIc_trop":
                    case "WellingtonMkIc_Late":
                    case "WellingtonMkIc_Late_trop":
                        designation = "Wellington MkIc";
                        Plane = PlaneType.BOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillt;
                        detonator = "";
                        // The base pair differs in length. rnd100 at or below 50 leaves the single
                        // token "1", while above 50 it gives five tokens. As in the MkIa case,
                        // only Antiship, AntiSub and LowLevel replace this pick.
                        loadout = "1";
                        if (rnd100 > 50)
                        {
                            loadout = "1 1 2 1 1";
                        }
                        switch (loadouttype)
                        {
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 5 1 1";
                                break;
                            case LoadoutType.LowLevel:
                                loadout = "1 1 2 1 1";
                                detonator = "Bomb.Bomb_GP_250lb_MkIV 0 30 11";
                                break;
                        }
                        range = 4000;
                        break;
                    case "WellingtonMkIc_Torpedo":
                    case "WellingtonMkIc_Torpedo_Trop":
                        designation = "Wellington MkIc";
                        // The torpedo keys do not read rnd100, so their result depends only on
                        // loadouttype.
                        Plane = PlaneType.TORPEDOBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillt;
                        detonator = "";
                        loadout = "1";
                        // Only Antiship and AntiSub are listed. Default, Bomb and Dive keep "1",
                        // and only LowLevel gets a fuse.
                        switch (loadouttype)
                        {
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 5 1 1";
                                break;
                            case LoadoutType.LowLevel:
                                loadout = "1 1 2 1 1";
                                detonator = "Bomb.Bomb_GP_250lb_MkIV 0 30 11";
                                break;
                        }
                        range = 4000;
                        break;
                    // Walrus Mk I
                    case "WalrusMkI_Trop":
                    case "WalrusMkI":
                        designation = "Walrus MkI";
                        Plane = PlaneType.SEARESCUE;
                        flyable = false; // Wingmen are AI
                        skill = skillt;
                        detonator = "";
                        // Two independent checks. Since they test different types, at most one
                        // applies. AntiSub changes the last two tokens to 3, Default drops them to
                        // leave "1 1", and every other type keeps "1 1 2 2".
                        loadout = "1 1 2 2";
                        if (loadouttype==LoadoutType.AntiSub) loadout = "1 1 3 3";
                        if (loadouttype == LoadoutType.Default) loadout = "1 1";
                        range = 970;
                        break;
                    // Sunderland Mk I
                    case "SunderlandMkI_Trop":
                    case "SunderlandMkI":
                        designation = "Sunderland MkI";
                        Plane = PlaneType.SEARESCUE;
                        flyable = false; // Wingmen are AI
                        skill = skillt;
                        detonator = "";
                        // The same pattern with six tokens: AntiSub uses 3 for the last pair,
                        // Default keeps only the first four tokens, and the rest keep the base.
                        loadout = "1 1 1 1 2 2";
                        if (loadouttype == LoadoutType.AntiSub) loadout = "1 1 1 1 3 3";
                        if (loadouttype == LoadoutType.Default) loadout = "1 1 1 1";
                        range = 2860;
                        break;
                    // Anson Mk I
                    case "AnsonMkI":
                        designation = "Anson MkI";
                        // The Anson case is a non-flyable trainer with the skillff template. It
                        // gets "1" only for Default.
                        Plane = PlaneType.TRAINER;
                        flyable = false; // Wingmen are AI
                        skill = skillff;
                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 1100;
                        break;
                    // Defiant Mk I
                    case "DefiantMkI":
                        designation = "Defiant MkI";
                        // The Defiant case is listed as a fighter but is not flyable. It gets "1"
                        // for Default and an empty loadout otherwise.
                        Plane = PlaneType.FIGHTER;
                        flyable = false; // Wingmen are AI
                        skill = skillff;
                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 750;
                        break;
                    // D.520 series 1
                    case "D520_Serie1":
                    case "D520_Serie1_Trop":
                        // The D.520 keys follow the plain fighter pattern, with a range of 1250.
                        designation = "Dewoitine D.520";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;
                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 1250;
                        break;
                    // Bf-108B-2
                    case "Bf-108B-2":
                    case "Bf-108B-2_Trop":
                        designation = "Bf-108B-2";
                        // The Bf-108 keys are a flyable trainer that uses the skillff template,
                        // and their range is 1000.
                        Plane = PlaneType.TRAINER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;
                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 1000;
                        break;
                    //Bf-109 E-1
                    case "Bf-109E-1":
                        // The plain E-1 case is a fighter with "1" for Default only, and a range
                        // of 660 shared by the E-series keys below.
                        designation = "Bf-109E-1";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 660;
                        break;
                    case "Bf-109E-1B":
                        designation = "Bf-109E-1/B";
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        // Base "1 1 2". Default drops the last token to 0, and the Bomb group and
                        // Dive raise it to 3. LowLevel has no loadout line, so it keeps "1 1 2"
                        // and only gains the SC-50 detonator. For example, LowLevel gives loadout
                        // "1 1 2" with the detonator "Bomb.SC-50_GradeII_J 1 -1 14".
                        loadout = "1 1 2";
                        switch (loadouttype)
                        {
                            case LoadoutType.Default:
                                loadout = "1 1 0";
                                break;
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 3";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 3";
                                detonator = "Bomb.SC-250_Type1_J 2 -1 14";
                                break;
                            case LoadoutType.LowLevel:
                                detonator = "Bomb.SC-50_GradeII_J 1 -1 14";
                                break;
                        }
                        range = 660;
                        break;
                    //Bf-109 E-3
                    case "Bf-109E-3":
                        designation = "Bf-109E-3";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 660;
                        break;
                    case "Bf-109E-3B":
                        // The E-3/B key repeats the E-1/B rules token for token. Only the
                        // designation differs.
                        designation = "Bf-109E-3/B";
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        loadout = "1 1 2";
                        switch (loadouttype)
                        {
                            case LoadoutType.Default:
                                loadout = "1 1 0";
                                break;
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 3";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 3";
                                detonator = "Bomb.SC-250_Type1_J 2 -1 14";
                                break;
                            case LoadoutType.LowLevel:
                                detonator = "Bomb.SC-50_GradeII_J 1 -1 14";
                                break;
                        }
                        range = 660;
                        break;
                    //Bf-109 E-4
                    case "Bf-109E-4":
                    case "Bf-109E-4_Late":
                        designation = "Bf-109E-4";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 660;
                        break;
                    case "Bf-109E-4B":
                    case "Bf-109E-4B_Late":
                        // The two E-4/B keys use the same rules as the E-1/B and E-3/B keys.
                        designation = "Bf-109E-4/B";
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        loadout = "1 1 2";
                        switch (loadouttype)
                        {
                            case LoadoutType.Default:
                                loadout = "1 1 0";
                                break;
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 3";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 3";
                                detonator = "Bomb.SC-250_Type1_J 2 -1 14";
                                break;
                            case LoadoutType.LowLevel:
                                detonator = "Bomb.SC-50_GradeII_J 1 -1 14";
                                break;
                        }
                        range = 660;
                        break;
                    //Bf-109 E-4/N
                    case "Bf-109E-4N":
                    case "Bf-109E-4N_Late":
                        // The E-4/N keys are plain fighters, with "1" for Default and an empty
                        // loadout otherwise.
                        designation = "Bf-109E-4/N";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 660;
                        break;
                    case "Bf-109E-7":
                    case "Bf-109E-7_Trop":
                        designation = "Bf-109E-7";
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        loadout = "1 1 1";
                        // The range is set before the switch because the Default branch overwrites
                        // it with 1350. If this line moved below the switch, Default would lose
                        // that longer range. The other branches keep 660.
                        range = 660;
                        switch (loadouttype)
                        {
                            case LoadoutType.Default:
                                loadout = "1 1 4";
                                range = 1350;
                                break;
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 3";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 3";
                                detonator = "Bomb.SC-250_Type1_J 2 -1 14";
                                break;
                            case LoadoutType.LowLevel:
                                detonator = "Bomb.SC-50_GradeII_J 1 -1 14";
                                break;
                        }
                        break;
                    case "Bf-109E-7N":
                    case "Bf-109E-7N_Trop":
                        designation = "Bf-109E-7/N";
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        // The E-7/N keys copy the E-7 rules, including Default raising the range
                        // from 660 to 1350.
                        loadout = "1 1 1";
                        range = 660;

                        switch (loadouttype)
                        {
                            case LoadoutType.Default:
                                loadout = "1 1 4";
                                range = 1350;
                                break;
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 3";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 3";
                                detonator = "Bomb.SC-250_Type1_J 2 -1 14";
                                break;
                            case LoadoutType.LowLevel:
                                detonator = "Bomb.SC-50_GradeII_J 1 -1 14";
                                break;
                        }
                        break;
                    //Bf-109 E-7/Z
                    case "Bf-109E-7Z":
                        // The E-7/Z key is a plain fighter. Unlike the E-7 keys, it gives no
                        // extended range for Default.
                        designation = "Bf-109E-7/Z";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 660;
                        break;
                    //Bf-109 F-1
                    case "Bf-109F-1":
                        // The F-1 key is a plain fighter with a range of 850.
                        designation = "Bf-109F-1";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 850;
                        break;
                    case "Bf-109F-2":
                    case "Bf-109F-2_Late":
                        designation = "Bf-109F-2";
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        loadout = "1 1 1";
                        // The same ordering rule as in the E-7 case: 850 is written before the
                        // switch so that Default can raise it to 1550.
                        range = 850;

                        switch (loadouttype)
                        {
                            case LoadoutType.Default:
                                loadout = "1 1 4";
                                range = 1550;
                                break;
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 3";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 3";
                                detonator = "Bomb.SC-250_Type1_J 2 -1 14";
                                break;
                            case LoadoutType.LowLevel:
                                detonator = "Bomb.SC-50_GradeII_J 1 -1 14";
                                break;
                        }
                        break;
                    case "Bf-109F-2_Trop":
                        // The tropical F-2 key does not follow the F-2 rules. It is a plain
                        // fighter with "1" for Default and an empty loadout otherwise.
                        designation = "Bf-109F-2";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 850;
                        break;
                    // Bf-109 F-4
                    case "Bf-109F-4":
                        designation = "Bf-109F-4";
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        // Four tokens, unlike the three used by the other F keys. Default zeroes
                        // the third token, sets the last to 4 and raises the range to 1550. The
                        // Bomb group and Dive set the last token to 3.
                        loadout = "1 1 1 1";
                        range = 850;

                        switch (loadouttype)
                        {
                            case LoadoutType.Default:
                                loadout = "1 1 0 4";
                                range = 1550;
                                break;
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 1 3";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 1 3";
                                detonator = "Bomb.SC-250_Type1_J 2 -1 14";
                                break;
                            case LoadoutType.LowLevel:
                                detonator = "Bomb.SC-50_GradeII_J 1 -1 14";
                                break;
                        }
                        break;
                    case "Bf-109F-4_Derated":
                        designation = "Bf-109F-4";
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        // The derated F-4 key uses the three-token F-2 rules rather than the
                        // four-token F-4 rules, while keeping the "Bf-109F-4" designation.
                        loadout = "1 1 1";
                        range = 850;

                        switch (loadouttype)
                        {
                            case LoadoutType.Default:
                                loadout = "1 1 4";
                                range = 1550;
                                break;
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 3";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 3";
                                detonator = "Bomb.SC-250_Type1_J 2 -1 14";
                                break;
                            case LoadoutType.LowLevel:
                                detonator = "Bomb.SC-50_GradeII_J 1 -1 14";
                                break;
                        }
                        break;
                    case "Bf-109F-4_trop":
                    case "Bf-109F-4_trop_Derated":
                        designation = "Bf-109F-4";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        // Both tropical F-4 keys are fighters: "1 1" for Default and an empty
                        // loadout for any other type.
                        loadout = "1 1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 850;
                        break;
                    case "Bf-109F-4Z":
                    case "Bf-109F-4Z_trop":
                        designation = "Bf-109F-4/Z";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        // The F-4/Z keys are plain fighters with "1" for Default only.
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 850;
                        break;
                    //Bf-110 C-2
                    case "Bf-110C-2":
                        designation = "Bf-110C-2";
                        Plane = PlaneType.HEAVYFIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;

                        detonator = "";
                        // The C-2 key is a heavy fighter with "1" for Default and an empty loadout
                        // otherwise.
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 850;
                        break;
                    // Bf-110 C-4
                    case "Bf-110C-4":
                    case "Bf-110C-4Late":
                        designation = "Bf-110C-4";
                        Plane = PlaneType.HEAVYFIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;

                        detonator = "";
                        // The C-4 and C-4Late keys repeat the C-2 rules.
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 850;
                        break;
                    case "Bf-110C-4B":
                    case "Bf-110C-4B_Trop":
                        designation = "Bf-110C-4/B";
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;

                        detonator = "";
                        // Dive gets its own last token, 5, but no detonator. LowLevel keeps the
                        // base "1 1 1 2" and gets an SC-250 detonator. Default uses "1 1 1 0", and
                        // the Bomb group uses "1 1 1 4".
                        loadout = "1 1 1 2";
                        switch (loadouttype)
                        {
                            case LoadoutType.Default:
                                loadout = "1 1 1 0";
                                break;
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 1 4";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 1 5";
                                break;
                            case LoadoutType.LowLevel:
                                detonator = "Bomb.SC-250_Type1_J 2 -1 14";
                                break;
                        }
                        range = 850;
                        break;
                    case "Bf-110C-4-NJG":
                        designation = "Bf-110C-4";
                        // The two NJG keys are night fighters, while the plain C-4N key below
                        // stays a heavy fighter. All three share the "1"-or-empty loadout rule.
                        Plane = PlaneType.NIGHTFIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;

                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 850;
                        break;
                    case "Bf-110C-4N-NJG_Trop":
                        designation = "Bf-110C-4/N";
                        Plane = PlaneType.NIGHTFIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;

                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 850;
                        break;
                    case "Bf-110C-4N":
                        designation = "Bf-110C-4/N";
                        Plane = PlaneType.HEAVYFIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;

                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 850;
                        break;
                    case "Bf-110C-6":
                    case "Bf-110C-6_Trop":
                        designation = "Bf-110C-6";
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;

                        detonator = "";
                        // The C-6 keys are listed as fighter-bombers, yet they get "1" only for
                        // Default and an empty loadout for every other type.
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 850;
                        break;
                    case "Bf-110C-7":
                    case "Bf-110C-7_Trop":
                        designation = "Bf-110C-7";
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;

                        detonator = "";
                        // The C-7 keys follow the C-4/B pattern except for Dive. Dive keeps the
                        // Bomb group's "1 1 1 4" and adds an SC-500 detonator.
                        loadout = "1 1 1 2";
                        switch (loadouttype)
                        {
                            case LoadoutType.Default:
                                loadout = "1 1 1 0";
                                break;
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 1 4";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 1 4";
                                detonator = "Bomb.SC-500_GradeIII_K 0 -1 14";
                                break;
                            case LoadoutType.LowLevel:
                                detonator = "Bomb.SC-250_Type1_J 2 -1 14";
                                break;
                        }
                        range = 850;
                        break;
                    //Ju-87 B-2
                    case "Ju-87B-2":
                    case "Ju-87B-2_Trop":
                        designation = "Ju-87B-2";
                        Plane = PlaneType.DIVEBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillb;

                        detonator = "";
                        // The switch has no Default branch, so Default keeps "1 1 1 1". The Bomb
                        // group and Dive share "1 1 2 1", LowLevel uses "1 1 3 1", and no branch
                        // in this case sets a detonator.
                        loadout = "1 1 1 1";
                        switch (loadouttype)
                        {
                            case LoadoutType.Bomb:
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 2 1";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 2 1";
                                break;
                            case LoadoutType.LowLevel:
                                loadout = "1 1 3 1";
                                break;
                        }
                        range = 600;
                        break;
                    //He-115 B-2
                    case "He-115B-2":
                        designation = "He-115B-2";
                        Plane = PlaneType.SEARESCUE;
                        flyable = false; // Wingmen are AI
                        skill = skillt;

                        detonator = "";
                        loadout = "1 1";
                        // Only Antiship adds a third token. Every other type, including Default,
                        // keeps "1 1".
                        if (loadouttype==LoadoutType.Antiship) loadout = "1 1 2";
                        range = 2100;
                        break;
                    // Do 17 Z-1
                    case "Do-17Z-1":
                        designation = "Do-17Z-1";
                        Plane = PlaneType.BOMBER;
                        flyable = false; // Wingmen are AI
                        skill = skillt;

                        detonator = "";
                        // Six tokens. AntiSub and Dive both move the last two tokens to 5 and 3,
                        // and Dive also sets an SC-250 detonator. Default, Bomb and Antiship are
                        // not listed, so they keep the base. LowLevel keeps it too but adds the
                        // SC-50 detonator.
                        loadout = "1 1 1 1 4 2";
                        switch (loadouttype)
                        {
                            case LoadoutType.AntiSub:
                                loadout = "1 1 1 1 5 3";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 1 1 5 3";
                                detonator = "Bomb.SC-250_Type1_J 2 -1 14";
                                break;
                            case LoadoutType.LowLevel:
                                detonator = "Bomb.SC-50_GradeII_J 1 -1 14";
                                break;
                        }
                        range = 1000;
                        break;
                    // Do 17 Z-2
                    case "Do-17Z-2":
                        designation = "Do-17Z-2";
                        Plane = PlaneType.BOMBER;
                        flyable = false; // Wingmen are AI
                        skill = skillt;

                        detonator = "";
                        // The same rules as the Z-1 key, stretched to eight tokens. The two extra
                        // leading tokens stay 1 in every branch.
                        loadout = "1 1 1 1 1 1 4 2";
                        switch (loadouttype)
                        {
                            case LoadoutType.AntiSub:
                                loadout = "1 1 1 1 1 1 5 3";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 1 1 1 1 5 3";
                                detonator = "Bomb.SC-250_Type1_J 2 -1 14";
                                break;
                            case LoadoutType.LowLevel:
                                detonator = "Bomb.SC-50_GradeII_J 1 -1 14";
                                break;
                        }
                        range = 1000;
                        break;
                    // Do 215 B-1 
                    case "Do-215B-1":
                        designation = "Do-215B";
                        Plane = PlaneType.BOMBER;
                        flyable = false; // Wingmen are AI
                        skill = skillt;

                        detonator = "";
                        // The Do-215 key has four tokens under the same scheme: AntiSub and Dive
                        // set the last token to 3, Dive and LowLevel add detonators, and the other
                        // types keep "1 1 1 2".
                        loadout = "1 1 1 2";
                        switch (loadouttype)
                        {
                            case LoadoutType.AntiSub:
                                loadout = "1 1 1 3";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 1 3";
                                detonator = "Bomb.SC-250_Type1_J 2 -1 14";
                                break;
                            case LoadoutType.LowLevel:
                                detonator = "Bomb.SC-50_GradeII_J 1 -1 14";
                                break;
                        }
                        range = 1000;
                        break;
                    //Ju-88 A-1
                    case "Ju-88A-1":
                        designation = "Ju-88A-1";
                        Plane = PlaneType.BOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillt;

                        detonator = "";
                        // Antiship and Dive produce the same loadout, and Dive differs only by
                        // adding the SC-500 detonator. LowLevel changes only the last token, to 5,
                        // with no detonator. Default and Bomb are not listed, so they keep the
                        // base.
                        loadout = "1 1 1 1 1 0";
                        switch (loadouttype)
                        {
                            case LoadoutType.Antiship:
                                loadout = "1 1 1 0 0 6";
                                break;
                            case LoadoutType.AntiSub:
                                loadout = "1 1 1 0 0 4";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 1 0 0 6";
                                detonator = "Bomb.SC-500_GradeIII_K 0 -1 14";
                                break;
                            case LoadoutType.LowLevel:
                                loadout = "1 1 1 0 0 5";
                                break;
                        }
                        range = 1800;
                        break;
                    // Ju 88 A-5
                    case "Ju-88A-5":
                    case "Ju-88A-5Late":
                    case "Ju-88A-5_Trop":
                    case "Ju-88A-5Late_Trop":
                        designation = "Ju-88A-5";
                        Plane = PlaneType.BOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillt;

                        detonator = "";
                        // Seven tokens. The extra fourth token stays 1 in every branch, and the
                        // branches otherwise mirror the Ju-88A-1 case.
                        loadout = "1 1 1 1 1 1 0";
                        switch (loadouttype)
                        {
                            case LoadoutType.Antiship:
                                loadout = "1 1 1 1 0 0 6";
                                break;
                            case LoadoutType.AntiSub:
                                loadout = "1 1 1 1 0 0 4";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 1 1 0 0 6";
                                detonator = "Bomb.SC-500_GradeIII_K 0 -1 14";
                                break;
                            case LoadoutType.LowLevel:
                                loadout = "1 1 1 1 0 0 5";
                                break;
                        }
                        range = 1800;
                        break;
                    // Ju 88 C-1
                    case "Ju-88C-1":
                        designation = "Ju-88C-1";
                        Plane = PlaneType.HEAVYFIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;

                        detonator = "";
                        loadout = "1 1 1 1 0";
                        // Any type other than Default switches the last token from 0 to 2. The
                        // first four tokens never change.
                        if (loadouttype != LoadoutType.Default)
                        {
                            loadout = "1 1 1 1 2";
                        }
                        range = 1800;
                        break;
                    // Ju 88 C-2
                    case "Ju-88C-2":
                    case "Ju-88C-2_Trop":
                        // The C-2 keys repeat the C-1 rules.
                        designation = "Ju-88C-2";
                        Plane = PlaneType.HEAVYFIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;

                        detonator = "";
                        loadout = "1 1 1 1 0";
                        if (loadouttype != LoadoutType.Default)
                        {
                            loadout = "1 1 1 1 2";
                        }
                        range = 1800;
                        break;
                    // Ju 88 C-4c
                    case "Ju-88C-4":
                    case "Ju-88C-4_Trop":
                        designation = "Ju-88C-4";
                        Plane = PlaneType.HEAVYFIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;

                        detonator = "";
                        // The plain and tropical C-4 keys use four tokens, while the C-4Late keys
                        // below use five like C-1 and C-2. The key therefore decides how many
                        // tokens the loadout has.
                        loadout = "1 1 1 0";
                        if (loadouttype != LoadoutType.Default)
                        {
                            loadout = "1 1 1 2";
                        }
                        range = 1800;
                        break;
                    case "Ju-88C-4Late":
                    case "Ju-88C-4Late_Trop":
                        designation = "Ju-88C-4";
                        Plane = PlaneType.HEAVYFIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillff;

                        detonator = "";
                        loadout = "1 1 1 1 0";
                        if (loadouttype != LoadoutType.Default)
                        {
                            loadout = "1 1 1 1 2";
                        }
                        range = 1800;
                        break;
                    //He 111 P-2
                    case "He-111P-2":
                        designation = "He-111P-2";
                        Plane = PlaneType.BOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillt;

                        detonator = "";
                        // Antiship and AntiSub both clear the loadout here. Default and Bomb keep
                        // the base with last token 4, Dive changes it to 1, and LowLevel changes
                        // it to 3.
                        loadout = "1 1 1 1 1 4";
                        switch (loadouttype)
                        {
                            case LoadoutType.Antiship:
                                loadout = "";
                                break;
                            case LoadoutType.AntiSub:
                                loadout = "";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 1 1 1 1";
                                break;
                            case LoadoutType.LowLevel:
                                loadout = "1 1 1 1 1 3";
                                break;
                        }
                        range = 2300;
                        break;
                    //He 111 H-2
                    case "He-111H-2":
                    case "He-111H-2_Trop":
                        designation = "He-111H-2";
                        Plane = PlaneType.BOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillt;

                        detonator = "";
                        loadout = "1 1 1 1 1 1 4";
                        switch (loadouttype)
                        {
                            case LoadoutType.Antiship:
                                loadout = "";
                                break;
                            case LoadoutType.AntiSub:
                                loadout = "";
                                break;
                            case LoadoutType.Dive:
                                // Dive is reduced to the single token "1". All other loadouts in
                                // this case have seven tokens, and Antiship and AntiSub are empty
                                // as in the P-2 case.
                                loadout = "1";
                                break;
                            case LoadoutType.LowLevel:
                                loadout = "1 1 1 1 1 1 3";
                                break;
                        }
                        range = 2300;
                        break;
                    // He 111 H-6
                    case "He-111H-6":
                    case "He-111H-6_Trop":
                        designation = "He-111H-6";
                        Plane = PlaneType.TORPEDOBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillt;

                        detonator = "";
                        // Nine tokens, and only the seventh one varies. Default and Bomb keep 3,
                        // Antiship uses 4, and AntiSub, Dive and LowLevel all use 2. Dive and
                        // LowLevel also set the same SC-500 detonator.
                        loadout = "1 1 1 1 1 1 3 1 1";
                        switch (loadouttype)
                        {
                            case LoadoutType.Antiship:
                                loadout = "1 1 1 1 1 1 4 1 1";
                                break;
                            case LoadoutType.AntiSub:
                                loadout = "1 1 1 1 1 1 2 1 1";
                                break;
                            case LoadoutType.Dive:
                                loadout = "1 1 1 1 1 1 2 1 1";
                                detonator = "Bomb.SC-500_GradeIII_K 0 -1 14";
                                break;
                            case LoadoutType.LowLevel:
                                loadout = "1 1 1 1 1 1 2 1 1";
                                detonator = "Bomb.SC-500_GradeIII_K 0 -1 14";
                                break;
                        }
                        range = 2300;
                        break;
                    //FW200 C-1
                    case "FW-200C-1":
                        designation = "Fw 200C-1 Condor";
                        // The only MARITIME case in this switch. It is not flyable, has a range of
                        // 3560, and gets "1" for Default only.
                        Plane = PlaneType.MARITIME;
                        flyable = false; // Wingmen are AI
                        skill = skillt;

                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 3560;
                        break;
                    // CR.42 Falco
                    case "CR42":
                        designation = "CR.42 Falco";
                        // The plain CR42 key is a fighter that follows the "1"-or-empty rule. The
                        // tropical key below is handled differently.
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 780;
                        break;
                    // CR.42 Falco
                    case "CR42_Trop":
                        designation = "CR.42 Falco";
                        // The tropical key is a fighter-bomber. Every type other than Default
                        // keeps "1 2", and no type sets a detonator.
                        Plane = PlaneType.FIGHTERBOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        loadout = "1 2";
                        if (loadouttype == LoadoutType.Default) loadout = "1 0";
                        range = 780;
                        break;
                    // G.50 Freccia
                    case "G50":
                    case "G50_Trop":
                        designation = "G.50 Freccia";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        // This assigns 500 explicitly, the same value as the base range.
                        range = 500;
                        break;
                    case "Macchi-C202-SeriesIII":
                    case "Macchi-C202-SeriesIII-AltoQuota":
                    case "Macchi-C202-SeriesVII":
                    case "Macchi-C202-SeriesVII-AltoQuota":
                        // All four Macchi keys share one plain fighter setup with a range of 770,
                        // and the series and altitude suffixes change nothing.
                        designation = "MC.202 Folgore";
                        Plane = PlaneType.FIGHTER;
                        flyable = true; // Wingmen are AI
                        skill = skillf;

                        detonator = "";
                        loadout = "1";
                        if (loadouttype != LoadoutType.Default) loadout = "";
                        range = 770;
                        break;
                    // BR-20M
                    case "BR-20M":
                    case "BR-20M_Trop":
                        designation = "BR.20M Cicogna";
                        Plane = PlaneType.BOMBER;
                        flyable = true; // Wingmen are AI
                        skill = skillt;

                        detonator = "";
                        // The switch has no Default or Bomb branch, so both keep "1 1 1 4". Dive
                        // uses 6, LowLevel uses 5, and Antiship and AntiSub share 7. No branch in
                        // this case sets a detonator.
                        loadout = "1 1 1 4";
                        switch (loadouttype)
                        {
                            case LoadoutType.Dive:
                                loadout = "1 1 1 6";
                                break;
                            case LoadoutType.LowLevel:
                                loadout = "1 1 1 5";
                                break;
                            case LoadoutType.Antiship:
                            case LoadoutType.AntiSub:
                                loadout = "1 1 1 7";
                                break;
                        }
                        // This is written after the switch, which leaves the range untouched, so
                        // every BR-20M key and loadout type gets 2750.
                        range = 2750;
                        break;
                }
            }
        }
    }
}
