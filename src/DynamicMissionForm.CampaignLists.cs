/*
 * Holds a check for whether a chief belongs to the player's army, static tables of seven campaign
 * mission templates and their briefings, an aircraft record type, and empty callsign lists for
 * each side.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using dynmisDover.Properties;

namespace il2dover
{
    public partial class DynamicMissionForm : Form
    {
        /// <summary>
        /// True for any chief whose army differs from PlayerArmy.
        /// </summary>
        private bool IsOtherArmy(Chief c) { return c.army != PlayerArmy; }


        #region templates

        /// <summary>
        /// Positions line up with BriefingList, so index i here and there name the same campaign.
        /// </summary>
        internal static List<string> CampaignList = new List<string>{
          Resources.DynMisTemplateBoF40, 
          Resources.DynMisTemplateBoB40, 
          Resources.DynMisTemplateCompass,
          Resources.DynMisTemplateSonnenblume, 
          Resources.DynMisTemplateCrusader,
          Resources.DynMisTemplateVenice,
          Resources.DynMisTemplatePursuit };
        /// <summary>
        /// Keep this order matching CampaignList when adding or removing entries.
        /// </summary>
        internal static List<string> BriefingList = new List<string> {
            Resources.DynMisTemplateBoF40B,
            Resources.DynMisTemplateBoB40B,
            Resources.DynMisTemplateCompassB,
            Resources.DynMisTemplateSonnenblumeB,
            Resources.DynMisTemplateCrusaderB,
            Resources.DynMisTemplateVeniceB,
            Resources.DynMisTemplatePursuitB};

        internal partial class AircraftData
        {
            internal string classAir;
            internal string designation;
            internal PlaneType Plane;
            internal bool flyable;
            internal LoadoutType loadouttype;
            internal double range;
        }

        #endregion


        #region callsigns
        /// <summary>
        /// Static, so both lists start empty and are shared by every form instance.
        /// </summary>
        static List<string> RedCallsigns = new List<string>();
        static List<string> BlueCallsigns = new List<string>();
        #endregion
    }
}
