/*
 * Closes each game turn and builds the next mission for a dynamic air campaign. When the
 * background worker finishes, bgW_Completed reads the event log from the most recent "dynmis
 * start" marker onward and tallies kills, bombs, recon and landing results into Red and Blue
 * scores. It then decides the winner, moves the map marker, writes the text lines in mainEvents
 * and, if the player got airborne, advances the game clock, production and repair. Finally it
 * either ends the campaign or calls CreateMission, and it restarts the worker while the start
 * button still reads "Stop". CreateMission replenishes squadrons, chooses a target type and calls
 * the generators that fill the mission collections before the briefing and mission files are
 * written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics.Eventing.Reader;


namespace il2dover
{
    public partial class DynamicMissionForm : System.Windows.Forms.Form
    {

        /// <summary>
        /// Runs on the UI thread when bgWorker completes and drives one full turn: parse the log,
        /// score it, update the campaign and queue the next mission. The scoring part runs only
        /// while the button reads "Stop" and missionEnd is set, and the turn only advances when the
        /// player took off. In every case the method restarts the worker at the end if the button
        /// still reads "Stop", so this is what keeps the polling loop going.
        /// </summary>
        private void bgW_Completed(object sender, RunWorkerCompletedEventArgs e) {
            // runFinished stays false unless scoring ran and the player was airborne; winner 0
            // means undecided, 1 is Red and 2 is Blue.
            bool runFinished = false;
            int winner = 0;
            List<String> missionLines;
            Stream fs;
            StreamReader r;
            string eventline;
            bool reconSuccess = false;
            bool LandedReturn = false;

            // These per-turn results are cleared on every call, so a pass that does no scoring
            // still starts the turn block below from zeroed bomb counts and scores.
            ReallocToAirportKey = "";
            RedBMB = 0;
            BlueBMB = 0;
            RedScore = 0;
            BlueScore = 0;
            if (bnStart.Text == "Stop") {
                if (missionEnd) {
                    RedAKills = 0;
                    BlueAKills = 0;
                    RedGKills = 0;
                    BlueGKills = 0;
                    RedEMEKills = 0;
                    BlueEMEKills = 0;
                    missionEnd = false;
                    ConvoyDetected = false;

                    // Each "dynmis start" line clears the buffer and is then added itself, so only
                    // the last mission's block survives, starting with its own start line.
                    missionLines = new List<string>();
                    // FileShare.ReadWrite lets the log be opened while another writer still holds
                    // it open for writing.
                    fs = File.Open(eventlog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    r = new StreamReader(fs);
                    eventline = r.ReadLine();
                    while (eventline != null) {
                        if (eventline.ToLower().Contains("dynmis start")) missionLines.Clear();
                        missionLines.Add(eventline);
                        eventline = r.ReadLine();
                    }
                    r.Close();
                    r.Dispose();
                    fs.Close();
                    fs.Dispose();

                    // An airstart counts as a takeoff; otherwise a "playerwasairborne" event in
                    // the log is needed.
                    playerTookOff = (cboxTakeoff.Text.Equals("Airstart"));
                    
                    foreach (String s in missionLines) {
                        if (s.ToLower().Contains("playerwasairborne")) playerTookOff = true;
                        if (s.ToLower().Contains("playerlandedat")) LandedReturn = true;
                        // With an active recon route, a recon success flags a detected convoy for
                        // the next mission instead of awarding the 5-point recon bonus.
                        if (s.ToLower().Contains("recon success")) {
                            if (ReconRoute.Count > 0) ConvoyDetected = true; else reconSuccess = true;
                        }
                        if (s.ToLower().Contains("bombsontargetred")) {
                            // The value starts two characters after the last colon, skipping the
                            // colon and one space. Each started 1000 units counts as one bomb:
                            // 2500 gives (int)2.5 + 1 = 3, and 400 gives 1.
                            double d = Double.Parse(s.Substring(s.LastIndexOf(":") + 2));
                            if (d > 0) {
                                int bombs = (int)(d / 1000) + 1;
                                // The same bomb count is added to both the stationary target and
                                // the airport target when both are set.
                                if (spTarget != null) spTarget.bombed += bombs;
                                if (apTarget != null) apTarget.bombed += bombs;
                                RedBMB += bombs;
                                TotalBombsOnTargetRed += bombs;
                            }
                        }
                        if (s.ToLower().Contains("bombsontargetblue")) {
                            double d = Double.Parse(s.Substring(s.LastIndexOf(":") + 2));
                            if (d > 0) {
                                int bombs = (int)(d / 1000) + 1;
                                if (spTarget != null) spTarget.bombed += bombs;
                                if (apTarget != null) apTarget.bombed += bombs;
                                BlueBMB += bombs;
                                TotalBombsOnTargetBlue += bombs;
                            }
                        }
                        if (s.ToLower().Contains("destroyedactor:")) {
                            // Text after the first colon and its following space is the actor
                            // description; a dot in it marks an aircraft that belongs to a known
                            // squadron.
                            String actor = s.Substring(s.IndexOf(":") + 2);
                            if (actor.Contains(".")) {
                                // The squadron key keeps everything up to and including the first
                                // character after the last dot, so "sq.01 == 2" yields "sq.0".
                                String sqnKey = actor.Substring(0, actor.LastIndexOf(".") + 2);
                                Squadron targetSqn = SquadronByKey(sqnKey);
                                if (targetSqn != null) {
                                    targetSqn.inventory -= 1;
                                    foreach (Aircraft ac in targetSqn.aircrafts) {
                                        // Only the aircraft whose key equals the first
                                        // space-separated token is marked "REMOVE"; CreateMission
                                        // purges marked aircraft from every squadron before the
                                        // next mission.
                                        if (ac.key.Equals(actor.Split(' ')[0])) {
                                            ac.skin = "REMOVE";
                                            break;
                                        }
                                    }
                                }
                                int iArmy = 0;
                                // IndexOf("=") finds the first '=' of " == ", so the substring
                                // begins with a space followed by the number, and Int32.Parse
                                // accepts that leading space.
                                if (actor.Contains(" == ")) iArmy = Int32.Parse(actor.Substring(actor.IndexOf("=") + 2));
                                // The number is the destroyed actor's army: losing an army-2 actor
                                // credits Red, losing an army-1 actor credits Blue.
                                switch (iArmy) {
                                    case 2: RedAKills++; break;
                                    case 1: BlueAKills++; break;
                                    default: break;  //kill by environment
                                }
                            }
                            else {
                                // A destroyed "Aircraft" without a dotted key is charged to
                                // TargetSquadron, and the last of its aircraft with an empty key
                                // is marked for removal.
                                if (actor.StartsWith("Aircraft") && TargetSquadron != null) {
                                    TargetSquadron.inventory -= 1;
                                    Aircraft targetaircraft = TargetSquadron.aircrafts.FindLast(
                                        ac => ac.key.Length == 0);
                                    if (targetaircraft != null) targetaircraft.skin = "REMOVE";
                                }
                                int iGArmy = 0;
                                // The "==" form is parsed three characters after the match; when
                                // the text also contains " = ", the Army lookup on the next line
                                // runs second and overrides it.
                                if (actor.Contains("==")) iGArmy = Int32.Parse(actor.Substring(actor.IndexOf("==") + 3));
                                if (actor.Contains(" = ")) iGArmy = Army(actor.Substring(actor.IndexOf("=") + 2));
                                switch (iGArmy) {
                                    case 2: RedGKills++; break;
                                    case 1: BlueGKills++; break;
                                    default: break;
                                }
                                // Early-mission-exit losses are also counted in the ground kills
                                // above; these counters only feed the breakdown lines in the
                                // summary.
                                if (actor.Contains("EarlyMissionExit")) {
                                    switch (iGArmy) {
                                        case 2: RedEMEKills++; break;
                                        case 1: BlueEMEKills++; break;
                                        default: break;
                                    }
                                }
                            }
                            
                            // Each destroyed actor whose first token ends in "_Ship" pushes
                            // dtHighOctane back 3 days, whether it was matched as an aircraft or
                            // as a ground actor.
                            if (actor.Split(' ')[0].EndsWith("_Ship")) dtHighOctane = dtHighOctane.AddDays(3);  //extra wait 3 days
                        }
                        // If several realloc requests appear, the last one in the log wins.
                        if (s.ToLower().Contains("reallocrequest:")) ReallocToAirportKey = s.Substring(s.IndexOf(":") + 2);
                    }
                    //
                    //Attacker score and victory evaluation
                    //Results is RedScore, BlueScore, RedAKills, BlueAkills, RedGKills, BlueGKills, RedEmekills, BlueEmekills, RedBmb, BlueBmb
                    //
                    reallocs.Clear();
                    mainEvents.Clear();
                    // Air kills count double: 3 air kills, 2 ground kills and 4 bombs score 3*2 +
                    // 2 + 4 = 12.
                    RedScore = (RedAKills * 2) + RedGKills + RedBMB;
                    BlueScore = (BlueAKills * 2) + BlueGKills + BlueBMB;
                    // Recon and landing bonuses go to the player's side; PlayerArmy 2 is Blue, and
                    // any other value is treated as Red.
                    if (reconSuccess) {  //recon completed condition earlier
                        if (PlayerArmy == 2) BlueScore += 5;
                        else RedScore += 5;
                    }
                    if (LandedReturn) { //landed return (with or without damage)
                        if (PlayerArmy == 2) BlueScore += 2;
                        else RedScore += 2;
                    }
                    // Debug mode forces a Red win regardless of the log.
                    if (odenDebug) { RedScore = 2; BlueScore = 1; }

                    // On equal scores neither comparison fires, winner stays 0 and the random draw
                    // below settles it.
                    if (RedScore > BlueScore) winner = 1;
                    if (BlueScore > RedScore) winner = 2;
                    // On a tie rnd.Next(100) yields 0..99, so each side wins with 50% chance.
                    // After this winner is always 1 or 2.
                    if (winner == 0) winner = (50 <= rnd.Next(100)) ?  1 : 2; //random
                   
                

                    // The marker changes hands only if the loser held it.
                    int loser = (winner == 1) ? 2 : 1;
                    String s_coalition = (winner == 1) ? CoalitionRed() : CoalitionBlue();
                    mainEvents.Add(CountryOwnership(s_coalition) + " victory");

                    // With a marker target, the marker changes owner only if the loser held it;
                    // otherwise the holder is reported as having defended it.
                    if (mmTarget != null) {
                        if (mmTarget.army == loser) {
                            mmTarget.army = winner;  // change mapmarker loosing side to win side
                            // Breakthrough needs more than 10 points and more than twice the other
                            // side: Red 12 against Blue 5 qualifies (12 > 10), but Red 12 against
                            // Blue 6 does not (12 is not > 12).
                            bool BreakThrough = (RedScore > 10 && RedScore > 2 * BlueScore)
                                || (BlueScore > 10 && BlueScore > 2 * RedScore);
                            if (BreakThrough) { //Dynamic way to gain 2 towns
                                mainEvents.Add(AttackingArmyUnit.name + " overran " + mmTarget.name);
                                // On breakthrough mmTarget advances to the next marker and is
                                // given to the winner too; if no next marker exists mmTarget
                                // becomes null, which sends CreateMission down its campaign-type
                                // path.
                                mmTarget = SelectNextMissionMarker(mmTarget);
                                if (mmTarget != null) {
                                    mmTarget.army = winner;
                                    mainEvents.Add("and captured " + mmTarget.name + " later that same day");
                                }
                            }
                            if (!BreakThrough) mainEvents.Add(AttackingArmyUnit.name + " captured " + mmTarget.name);
                            // The new front line is processed only when a marker changed hands,
                            // and InitiativeChanged is cleared; a successful defence sets it
                            // instead.
                            OnNewFrontLine(true);
                            InitiativeChanged = false;
                        }
                        else {
                            mainEvents.Add(DefendingArmyUnit.name + " defended " + mmTarget.name);
                            InitiativeChanged = true;
                        }
                    }
                    //fghters score continued:
                    String scoreText = "";
                    // The number in parentheses is the full side score, including bombs and
                    // bonuses, not just the kills listed in the sentence.
                    if (RedAKills > 0) {
                        scoreText = CountryAirforce(CoalitionRed()) + " shot down " + RedAKills.ToString()
                            + " aircrafts";
                        if (RedGKills > 0) {
                            scoreText += " and  destroyed " + RedGKills.ToString() + " ground targets ("
                            + RedScore.ToString() + ").";
                        }
                        else scoreText += " (" + RedScore.ToString() + ").";
                    }
                    else if (RedGKills > 0) {
                        scoreText = CountryAirforce(CoalitionRed()) + " destroyed " + RedGKills.ToString()
                            + " ground targets (" + RedScore.ToString() + ").";
                    }
                    if (scoreText != "") mainEvents.Add(scoreText);

                    scoreText = "";
                    // Same wording as the Red line; nothing is added when Blue has no air or
                    // ground kills.
                    if (BlueAKills > 0) {
                        scoreText = CountryAirforce(CoalitionBlue()) + " shot down " + BlueAKills.ToString()
                            + " aircrafts";
                        if (BlueGKills > 0) {
                            scoreText += " and  destroyed " + BlueGKills.ToString() + " ground targets ("
                            + BlueScore.ToString() + ").";
                        }
                        else scoreText += " (" + BlueScore.ToString() + ").";
                    }
                    else if (BlueGKills > 0) {
                        scoreText = CountryAirforce(CoalitionBlue()) + " destroyed " + BlueGKills.ToString()
                            + " ground targets (" + BlueScore.ToString() + ").";
                    }
                    if (scoreText != "") mainEvents.Add(scoreText);

                    // Breakdown lines are added only for non-zero parts, Red first and then Blue,
                    // followed by the player bonuses.
                    if (RedEMEKills > 0) {
                        mainEvents.Add(CountryAirforce(CoalitionRed()) + " score includes "
                            + RedEMEKills.ToString() + " from early mission exit.");
                    }
                    if (RedBMB > 0) {
                        mainEvents.Add(CountryAirforce(CoalitionRed()) + " score includes " + RedBMB.ToString()
                            + " from bombs on target.");
                    }
                    if (BlueEMEKills > 0) {
                        mainEvents.Add(CountryAirforce(CoalitionBlue()) + " score includes "
                            + BlueEMEKills.ToString() + " from early mission exit.");
                    }
                    if (BlueBMB > 0) {
                        mainEvents.Add(CountryAirforce(CoalitionBlue()) + " score includes " + BlueBMB.ToString()
                            + " from bombs on target.");
                    }
                    // These lines mirror the score bonuses above, so they name the same side that
                    // received the points.
                    if (LandedReturn) {
                        if (PlayerArmy == 2) {
                            mainEvents.Add(CountryAirforce(CoalitionBlue())
                            + " score includes 2 points for player landing at friendly base.");
                        }
                        else {
                            mainEvents.Add(CountryAirforce(CoalitionRed())
                                + " score includes 2 points for player landing at friendly base.");
                        }
                    }
                    if (reconSuccess) {
                        if (PlayerArmy == 2) {
                            mainEvents.Add(CountryAirforce(CoalitionBlue())
                                + " score includes 5 points for recon success.");
                        }
                        else {
                            mainEvents.Add(CountryAirforce(CoalitionRed())
                                + " score includes 5 points for recon success.");
                        }
                    }
                    // The player's squadron is moved only when the requested airport key resolves;
                    // an unknown key is ignored silently.
                    if (ReallocToAirportKey.Length > 0) {
                        Squadron ptrSqn = SquadronByKey(PlayerSqnKey);
                        Airport ptrAp = AirportByKey(ReallocToAirportKey);
                        if (ptrAp != null) ReallocateSquadron(ptrSqn, ptrAp);
                    }
                    // Any realloc messages gathered during this pass follow a blank line that
                    // separates them from the score summary.
                    if (reallocs.Count > 0) {
                        mainEvents.Add("");
                        mainEvents.AddRange(reallocs);
                    }

                    //Default attacker = winner
                    if (VicRatio > 0 && AirWarDateLimit > gameDateTime) AttackSide = DateLimitArmy;
                    else AttackSide = winner;
                    // Before this, AttackSide has become the winner unless victory rules are on
                    // (VicRatio > 0) and the date is still before AirWarDateLimit, in which case
                    // DateLimitArmy keeps attacking. A turn where the player never got airborne
                    // leaves runFinished false, so the date, totals and mission stay unchanged.
                    runFinished = playerTookOff;
                    
                    //Airbase bombed-path ends here:
                    //
                    if (spTarget != null) {
                        // Only when the stationary target is a port does bombing delay
                        // dtHighOctane: a Red (army 1) port adds Blue's bomb count in days, any
                        // other port adds Red's.
                        if (Ports.Exists(p => p.key.Equals(spTarget.key))) {
                            if (spTarget.army == 1) dtHighOctane = dtHighOctane.AddDays(BlueBMB); else dtHighOctane = dtHighOctane.AddDays(RedBMB);
                        }
                    }
                   
                }
            }
            else {
                // Reached when the worker completes while the button does not read "Stop".
                lmisStart.Text = "Mission to start";
            }
            // Forces a synchronous repaint before the longer turn processing below, followed by a
            // short pause.
            this.Update();
            Thread.Sleep(100);

            //
            // Win-campaign path starts here
            //
            if (runFinished) {
                // Campaign totals grow only for turns where the player flew, using the counts
                // tallied above.
                TotalRedAKills += RedAKills;
                TotalRedGKills += RedGKills;
                TotalBlueAKills += BlueAKills;
                TotalBlueGKills += BlueGKills;
                // runFinished is only set after winner was decided, so the else branch here
                // always means a Blue victory.
                if (winner == 1) TotalRedVictories++; else TotalBlueVictories++;

                // With DaysPerTurn > 0 each turn jumps whole days; otherwise the clock moves in
                // half-day steps.
                if (DaysPerTurn > 0) {
                    // A detected convoy gives an immediate follow-up only 4 hours later, with no
                    // production or repair.
                    if (ConvoyDetected) gameDateTime = gameDateTime.AddHours(4);
                    else {
                        int dTurn = DaysPerTurn;
                        // Fortress markers shorten the turn to one day, but when a later stage
                        // exists the stage calculation below replaces this value.
                        if (mmTarget != null && mmTarget.name.Contains("Fortress")) dTurn = 1;  //override
                        // Stage.Find returns the first stage in list order dated after now, and
                        // the turn is cut so it ends on that date.
                        if (Stages.Count > 0) {
                            //Limit the turn to the next stage date.
                            Stage ptrStage = Stages.Find(s => s.Date > gameDateTime);
                            if (ptrStage != null) {
                                // Now day 10 08:00 with a stage at day 12 00:00 is 1.67 days,
                                // truncated to 1 and plus 1 gives 2, then capped at DaysPerTurn.
                                dTurn = (int)(ptrStage.Date.Subtract(gameDateTime)).TotalDays + 1;
                                if (dTurn > DaysPerTurn) dTurn = DaysPerTurn;  //override
                            }
                        }
                        // If this step crosses AirWarDateLimit from before it, the clock stops at
                        // the limit. Example: now day 18, dTurn 5 lands on day 23, 3 days past a
                        // day-20 limit, so dTurn becomes 4 and the date becomes day 20.
                        bool limit = (gameDateTime < AirWarDateLimit);
                        gameDateTime = gameDateTime.AddDays(dTurn);
                        if (limit && gameDateTime > AirWarDateLimit) {
                            dTurn = (int)gameDateTime.Subtract(AirWarDateLimit).TotalDays + 1;
                            gameDateTime = AirWarDateLimit;
                        }
                        //Increment production
                        RedProd += ProdRAF * dTurn;
                        BlueProd += ProdLW * dTurn;
                        // Bomb damage heals by one point per elapsed day, never below zero: bombed
                        // 5 after a 2-day turn leaves 3, which is subtracted from production.
                        foreach (StationaryPos pPorts in Ports) {
                            if (pPorts.bombed > dTurn) pPorts.bombed -= dTurn; else pPorts.bombed = 0;
                            if (pPorts.army == 2) BlueProd -= pPorts.bombed; else RedProd -= pPorts.bombed;
                        }
                        foreach (StationaryPos pInd in Industries) {
                            if (pInd.bombed > dTurn) pInd.bombed -= dTurn; else pInd.bombed = 0;
                            if (pInd.army == 1) RedProd -= pInd.bombed; else BlueProd -= pInd.bombed;
                        }
                        // Radars and airports only heal here; they do not reduce production.
                        foreach (StationaryPos pCh in ChainHomeRadars) {
                            if (pCh.bombed > dTurn) pCh.bombed -= dTurn; else pCh.bombed = 0;
                        }
                        foreach (Airport pAp in Airports) {  //slow repair as default
                            if (pAp.bombed > dTurn) pAp.bombed -= dTurn; else pAp.bombed = 0;
                        }
                        // Subtracting the hour returns to midnight while keeping minutes, and then
                        // a random start hour is added.
                        gameDateTime = gameDateTime.AddHours(-gameDateTime.Hour);  //Start of day
                        switch (MapName) {
                            case "Land$English_Channel_1940_Winter":
                            case "Land$English_Channel_1940_Autumn":
                                // Next(9, 14) gives hours 9 to 13 on the winter and autumn Channel
                                // maps; Next(7, 18) gives hours 7 to 17 elsewhere.
                                gameDateTime = gameDateTime.AddHours(rnd.Next(9, 14));
                                break;
                            default:
                                gameDateTime = gameDateTime.AddHours(rnd.Next(7, 18));
                                break;
                        }
                       
                    }
                }
                else {  //2per hourly gametime
                    // A morning mission jumps to the same day at 12 plus 0 to 5 hours; no
                    // production or repair happens on that step.
                    if (gameDateTime.Hour < 12) gameDateTime = gameDateTime.AddHours(-gameDateTime.Hour + 12 + rnd.Next(6));
                    else {//next day 6-12
                        // An afternoon mission moves to the next day at 6 to 11 hours and applies
                        // one day of production and one point of repair to each bombed site.
                        gameDateTime = gameDateTime.AddHours(-gameDateTime.Hour + 24 + 6 + rnd.Next(6));
                        RedProd += ProdRAF;
                        BlueProd += ProdLW;
                        foreach (StationaryPos pPorts in Ports) {
                            if (pPorts.bombed > 1) pPorts.bombed -= 1; else pPorts.bombed = 0;
                            if (pPorts.army == 2) BlueProd -= pPorts.bombed; else RedProd -= pPorts.bombed;
                        }
                        foreach (StationaryPos pInd in Industries) {
                            if (pInd.bombed > 1) pInd.bombed -= 1; else pInd.bombed = 0;
                            if (pInd.army == 1) RedProd -= pInd.bombed; else BlueProd -= pInd.bombed;
                        }
                        foreach (StationaryPos pCh in ChainHomeRadars) {
                            if (pCh.bombed > 1) pCh.bombed -= 1; else pCh.bombed = 0;
                        }
                        foreach (Airport pAp in Airports) {  //slow repair as default
                            if (pAp.bombed > 1) pAp.bombed -= 1; else pAp.bombed = 0;
                        }
                    }
                }
                // When the campaign is won, the button is clicked to stop and the end mission is
                // written; the restart check further down reads the button text after this.
                if (CheckNextTargetForCampaignVictory()) {
                            bnStart.PerformClick();             //Stop
                            CreateEndMission(winner);       //save campaignover               
                
                } else {
                    // Squadrons are upgraded before the next mission is built, using the date that
                    // was just advanced.
                    UpgradeSquadrons();
                    CreateMission(false);
                }
                
            }
            // mainEvents is cleared only after CreateMission has run, so the next mission is
            // created while this turn's events are still in the list.
            mainEvents.Clear();
            //continious after missionEnd == false and not campaignover
            if (bnStart.Text == "Stop") bgWorker.RunWorkerAsync();
            
            return;  
        
        }
        //
        /*====== Dynmis create mission ======*/
        //
        private void CreateMission(bool recreate)
        {
            // recreate true rebuilds the current mission without logging a new one or replenishing
            // squadrons; false starts a new mission and writes a "New Mission:" line to the event
            // log.
            if (!recreate) {  //new mission
                try { File.AppendAllText(eventlog, "New Mission: " + DateToText(gameDateTime) + "\n"); }
                catch {
                    // One retry after 250 ms if appending fails; a second failure is not caught
                    // and propagates to the caller.
                    Thread.Sleep(250);
                    File.AppendAllText(eventlog, "New Mission: " + DateToText(gameDateTime) + "\n");
                }
            }
            // Debug mode never lets the date be earlier than the fixed debug start time.
            if (odenDebug) {
                DateTime ed1940 = new DateTime(1940, 9, 14, 05, 30, 0);  //initial mission 080
                if (gameDateTime < ed1940) gameDateTime = ed1940;  
            }

            //Check new season for Channel
            if (MapName.Contains("English_Channel_1940")) {
                // Channel maps switch season by month: December to March is winter, October and
                // November autumn, and every other month the base map.
                switch (gameDateTime.Month) {
                    case 1:
                    case 2:
                    case 3:
                    case 12: MapName = "Land$English_Channel_1940_Winter";
                        break;
                    case 10:
                    case 11: MapName = "Land$English_Channel_1940_Autumn";
                        break;
                    default: MapName = "Land$English_Channel_1940";
                        break;
                }
            }

            // Looked up before the squadron purge below; its inventory is raised to at least 3 so
            // it survives the purge.
            Squadron pSqn = SquadronByKey(PlayerSqnKey);
            TargetTown = null;  //Mapmarker with battleName
            BattlePhase = BattlePhaseKey();
            // Every per-mission collection and index is reset so the generators below start from
            // empty state.
            populatedAirports.Clear();  //set true here on new mission.
            targetKeys.Clear();
            RedTargets.Clear();
            BlueTargets.Clear();
            misTriggers.Clear();
            misActions.Clear();
            ConvoyShips.Clear();
            misStationary.Clear();
            misBuildings.Clear();
            activatedAirports.Clear();  // activated airports for circus display
            AirGroups.Clear();           // empty AirGroups for current mission load
            amphKeys.Clear();
            CustomChiefs.Clear();
            Chiefs.Clear();
            playerID = "";  //key to parent mission.
            PlayerMission = "";
            TargetDescr = "";
            StaticIndex = 0;
            ChiefIndex = 0;
            spTarget = null; //Redefine as units are spawned on droppoint.
            //
            //Squadrons and inventory replenishment per defaultsetting or mapmarker possition.
            //
            foreach (Squadron s in Squadrons) {
                // Removes aircraft that bgW_Completed marked "REMOVE" when it found them destroyed
                // in the log.
                s.aircrafts.RemoveAll(a => a.skin.Equals("REMOVE"));  //removeDestroyedAircrafts
                // Empty keys let bgW_Completed's search for the last aircraft with an empty key
                // work on the next turn.
                foreach (Aircraft a in s.aircrafts) a.key = "";  //reset marked aircrafts for cross-referencing.
                // The production pool used for replenishment is chosen by army: army 2 uses
                // ProdLW, any other army ProdRAF.
                int localProd = ProdRAF;
                if (s.army == 2) localProd = ProdLW;
                Airport ptrAirport = AirportByKey(s.Airfield.key);
                if (s.inventory > 0) {
                    
                    // Top-up only for new missions, with stock left in the pool, an undamaged home
                    // airfield, maxProd > 0 and inventory below TOEmax. With TOEmax 12, inventory
                    // 8 and a pool of 10, the squadron reaches 12 and the pool drops to 6; with a
                    // pool of 3 the squadron gets 11 and the pool 0. Squadrons drain the pool in
                    // list order.
                    if (localProd > 0 && ptrAirport.bombed == 0 && s.maxProd > 0 && !recreate && s.TOEmax > s.inventory) {
                        if (localProd > (s.TOEmax - s.inventory)) {  //TOEMAX allows top-up without penalty.
                            if (s.army == 2) ProdLW -= s.TOEmax - s.inventory; else ProdRAF -= s.TOEmax - s.inventory;  
                            s.inventory = s.TOEmax;
                        }
                        else if (s.army == 2) {
                            s.inventory += ProdLW; ProdLW = 0;
                        }
                        else {  // Simple formula. Default under campaign start toe, overflow prod to squadrons in ORDER OF DECLARATION
                            s.inventory += ProdRAF; ProdRAF = 0;
                        }
                    }
                    // Serials are refreshed only for squadrons that still hold aircraft; squadrons
                    // at zero inventory are removed below.
                    UpdateSerials(s);
                }
                s.flights = 0;  //export/don't export
                s.inAirgroup = 0;
            }
            // The player's squadron always flies with at least 3 aircraft, even after losses.
            if (pSqn.inventory < 3) {  //player
                pSqn.inventory = 3;
                UpdateSerials(pSqn);
            }
            // Any other squadron with no aircraft left drops out of the campaign.
            Squadrons.RemoveAll(s => s.inventory < 1);

            if (!(recreate)) {
                // skipSqnUpdate stays true while the list is refilled and reselected, so code that
                // checks the flag can ignore these changes.
                skipSqnUpdate = true;
                cbSquadrons.Items.Clear();
                flyableSqn.Clear();
                foreach (Squadron s in Squadrons) {
                    if (s.active && IsFlyable(s.classAir)) {
                        cbSquadrons.Items.Add(s.name + " (" + s.inventory.ToString() + "x " + Designation(s.classAir) + " at " + s.Airfield.name + ")");
                        flyableSqn.Add(s);
                    }
                }
                // FindIndex returns -1 when the player's squadron is inactive or not flyable,
                // which leaves nothing selected.
                cbSquadrons.SelectedIndex = flyableSqn.FindIndex(s => s.key.Equals(PlayerSqnKey));
                skipSqnUpdate = false;
            }
            //
            //Mission Marker and target type choice is made here:
            //
            String targetDescriptor = "";
            // With no marker target, the mission type is picked at random. rnd.Next(10) gives 0 to
            // 9, so each of the five named types has 10% and Fighterbomber keeps the remaining
            // 50%.
            if (mmTarget == null) { //Campaign holder
                String newMissionType = "Fighterbomber";
                switch (rnd.Next(10)) {
                    case 0: newMissionType = "Factory"; break;
                    case 1: newMissionType = "Airport"; break;
                    case 2: newMissionType = "ChainHome"; break;
                    case 3: newMissionType = "Coastal"; break;  //coastal
                    case 4: newMissionType = "Convoy"; break;  //Convoy
                }
                //Gamestages
                List<String> newMissionTypes = new List<String>();
                // Every stage whose date has passed becomes a candidate, and the type ends as the
                // last one in list order. A 20% draw, or a stage falling on today's date, keeps
                // that last stage; otherwise one passed stage is chosen at random.
                bool onlyStages = (rnd.Next(100) < 20);
                foreach (Stage s in Stages) {
                    if (gameDateTime > s.Date) {
                        newMissionTypes.Add(s.key);
                        newMissionType = s.key;
                        if (gameDateTime.Date == s.Date.Date) onlyStages = true;
                    }
                }
                if (newMissionTypes.Count > 0 && !(onlyStages)) newMissionType = newMissionTypes[rnd.Next(newMissionTypes.Count)];
                // After AirWarDateLimit the type depends only on who attacks: DateLimitArmy
                // attacking gives Fighterbomber, the other side gives Circus.
                if (gameDateTime > AirWarDateLimit) newMissionType = (AttackSide == DateLimitArmy) ? "Fighterbomber" : "Circus";

                //
                //Alliedrecon.  Bomber missions can launch from remote airport independentof changed frontline.
                //
                if (ConvoyDetected) CreateConvoyStrikeMission(ConvoyMission);
                else {
                    // A detected convoy gets a direct strike mission; otherwise an active recon
                    // route forces the Coastal chain.
                    if (ReconRoute.Count > 0) {
                        newMissionType = "Coastal";
                    }

                    // Each case tries generators in a fixed fallback order and stops at the first
                    // that returns true; if all of them fail, an error box is shown and the
                    // mission still goes on to the common steps below.
                    switch (newMissionType) {
                        case "Factory":
                            if (CreateFactoryStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            if (CreateAirportStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            if (CreateChainHomeStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            if (CreateConvoyReconMission(AttackSide, pSqn.Pos2d())) break;
                            if (CreatePortStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            MessageBox.Show("Campaign Error");
                            break;
                        case "Airport":
                            if (CreateAirportStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            if (CreateChainHomeStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            if (CreatePortStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            if (CreateConvoyReconMission(AttackSide, pSqn.Pos2d())) break;
                            if (CreateFactoryStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            MessageBox.Show("Campaign Error");
                            break;
                        case "ChainHome":
                            if (CreateChainHomeStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            if (CreateAirportStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            if (CreatePortStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            if (CreateConvoyReconMission(AttackSide, pSqn.Pos2d())) break;
                            if (CreateFactoryStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            MessageBox.Show("Campaign Error");
                            break;

                        case "Coastal":
                            if (CreatePortStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            if (CreateAirportStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            if (CreateChainHomeStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            if (CreateConvoyReconMission(AttackSide, pSqn.Pos2d())) break;
                            if (CreateFactoryStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                            MessageBox.Show("Campaign Error");
                            break;
                        case "Convoy":
                            if (ReconRoute.Count == 0) {  //not if recon is set.
                                if (CreateConvoyReconMission(AttackSide, pSqn.Pos2d())) break;
                                if (CreatePortStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                                if (CreateAirportStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                                if (CreateChainHomeStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                                if (CreateFactoryStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                                MessageBox.Show("Campaign Error");
                            }
                            else {
                                if (CreatePortStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                                if (CreateChainHomeStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                                if (CreateAirportStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                                if (CreateConvoyReconMission(AttackSide, pSqn.Pos2d())) break;
                                if (CreateFactoryStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                                MessageBox.Show("Campaign Error");
                            }
                            break;
                        case "Circus":  //High altitude strategic-ish raid
                            // rnd.Next(8) gives 0 to 7, so 2 in 8 (25%) try a ramrod port strike
                            // first and fall back to a rodeo; the rest go straight to the rodeo.
                            switch (rnd.Next(8)) {
                                case 0: if (CreateRamrodPortStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                                    CreateCircusRodeo(AttackSide, pSqn.Pos2d(), StrikeSquadrons); break;
                                case 1: if (CreateRamrodPortStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) break;
                                    CreateCircusRodeo(AttackSide, pSqn.Pos2d(), StrikeSquadrons);
                                    break;
                                default: CreateCircusRodeo(AttackSide, pSqn.Pos2d(), StrikeSquadrons); break;
                            }
                            break;
                        default:
                            // Fighterbomber and any stage key without its own case use this chain,
                            // which never tries convoy recon.
                            if (!CreatePortStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) {
                                if (!CreateChainHomeStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) {
                                    if (!CreateAirportStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) {
                                        if (!CreateFactoryStrike(AttackSide, pSqn.Pos2d(), StrikeSquadrons)) MessageBox.Show("Campaign Error");
                                    }
                                }
                            }
                            break;
                    }
                }
                //Airchief decided type Out. Complete and write file.
                targetDescriptor = TargetDescr;  //Preservecampaign targetdescription from AIchief decision.
            }
            else {
                // A marker target makes the side that does not own the marker the one that attacks
                // it, and the marker's name becomes the target description.
                AttackSide = (mmTarget.army == 2) ? 1 : 2;
                CreateInterdictionMission(mmTarget);
                CreateColumns(mmTarget);
                ArrangeFleets();
                targetDescriptor = mmTarget.name;
            }
            // Intercepts, air defences and the battle area are built for both paths once the
            // target-specific units exist.
            CreateInterceptFlights();
            ActivateAirdefences();
            // playerID was reset to empty above, so the player's mission is backed up only if no
            // generator set it.
            if (playerID.Length == 0) BackupPlayerMission();
            CalculateBattleArea();
            //

            TargetDescr = targetDescriptor;
            // TargetDescr was reassigned just before this call from the description captured on
            // either path, so the briefing and mission files use that value.
            CreateBriefing();
            WriteMissionFiles();
            return;
        }
    }
}
