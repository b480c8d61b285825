/*
 * Turns integer outcome codes from match, purchase and ad flows into Firebase Analytics events.
 * Each public method builds an event name from its arguments or from the static
 * CONTROLLER.gameMode string. A switch on the integer check code then picks which parameter name
 * to attach, and the value is always the code itself as a string. Codes outside a switch's cases
 * match nothing, so no event is logged and no error is raised. No state is kept between calls, and
 * gameMode is read at call time, so it must already hold the current mode when a method is called.
 * Awake keeps the component alive across scene loads.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;

/// <summary>
/// A Unity component that works only as a set of logging methods. It holds no per-call data, so
/// calling any method twice with the same arguments logs two identical events.
/// </summary>
public class FireBaseAnalyticsBinder : MonoBehaviour
{
    /// <summary>
    /// Static, so one reference is shared by all code that reads it, whichever scene is loaded.
    /// Nothing in this class assigns it, so its value depends entirely on what other code writes to
    /// it.
    /// </summary>
    public static FireBaseAnalyticsBinder instance;

    /// <summary>
    /// Runs once when Unity creates the component, before any of the logging methods can be reached
    /// through it.
    /// </summary>
    public void Awake()
    {
        // Passing the component marks its GameObject and that object's transform hierarchy to
        // survive scene changes. Without this, the binder would be destroyed on the next scene
        // load together with everything in it.
        DontDestroyOnLoad(this);
    }

   /// <summary>
   /// Logs one quick-play match milestone. The event name is "&lt;mode&gt;_QuickPlay", and the
   /// parameters are a status name and Overs. Overs is passed as an int, so Firebase receives a
   /// numeric parameter, while the status value is a string.
   /// </summary>
   public void QuickPlay(int check, int Overs)
    {
        // The string == comparison is ordinal and case-sensitive. "WCC" and "WPL" get their own
        // prefixes, while any other value, including "wcc", an empty string or null, reaches the
        // final else and is logged under the FCL prefix.
        if (CONTROLLER.gameMode == "WCC")
        {
            // Codes map to status parameter names in order: 0 Started, 1 Won, 2 Lost, 3 Tie, 4
            // Forfeit. The parameter's value repeats the code as text, so the same status appears
            // both as the parameter name and as its value.
            switch (check)
            {
                case 0:
                    // Example: with gameMode "WCC", QuickPlay(0, 10) logs WCC_QuickPlay with
                    // Started="0" and Overs=10. QuickPlay(5, 10) logs nothing, because there is no
                    // case 5.
                    FirebaseAnalytics.LogEvent("WCC_QuickPlay",
                        new Parameter("Started", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 1:
                    FirebaseAnalytics.LogEvent("WCC_QuickPlay",
                        new Parameter("Won", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 2:
                    FirebaseAnalytics.LogEvent("WCC_QuickPlay",
                        new Parameter("Lost", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 3:
                    FirebaseAnalytics.LogEvent("WCC_QuickPlay",
                        new Parameter("Tie", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 4:
                    FirebaseAnalytics.LogEvent("WCC_QuickPlay",
                        new Parameter("Forfeit", check.ToString()), new Parameter("Overs", Overs));
                    break;
            }
        }
        else if (CONTROLLER.gameMode == "WPL")
        {
            // Same 0 to 4 mapping as the WCC branch; only the event name prefix differs.
            switch (check)
            {
                case 0:
                    // Example: with gameMode "WPL", QuickPlay(2, 5) logs WPL_QuickPlay with
                    // Lost="2" and Overs=5.
                    FirebaseAnalytics.LogEvent("WPL_QuickPlay",
                        new Parameter("Started", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 1:
                    FirebaseAnalytics.LogEvent("WPL_QuickPlay",
                        new Parameter("Won", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 2:
                    FirebaseAnalytics.LogEvent("WPL_QuickPlay",
                        new Parameter("Lost", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 3:
                    FirebaseAnalytics.LogEvent("WPL_QuickPlay",
                        new Parameter("Tie", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 4:
                    FirebaseAnalytics.LogEvent("WPL_QuickPlay",
                        new Parameter("Forfeit", check.ToString()), new Parameter("Overs", Overs));
                    break;
            }
        }
        else
        {
            // The fallback branch covers every mode other than "WCC" and "WPL", so any unexpected
            // mode string also produces FCL_QuickPlay events.
            switch (check)
            {
                case 0:
                    FirebaseAnalytics.LogEvent("FCL_QuickPlay",
                        new Parameter("Started", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 1:
                    FirebaseAnalytics.LogEvent("FCL_QuickPlay",
                        new Parameter("Won", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 2:
                    FirebaseAnalytics.LogEvent("FCL_QuickPlay",
                        new Parameter("Lost", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 3:
                    FirebaseAnalytics.LogEvent("FCL_QuickPlay",
                        new Parameter("Tie", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 4:
                    FirebaseAnalytics.LogEvent("FCL_QuickPlay",
                        new Parameter("Forfeit", check.ToString()), new Parameter("Overs", Overs));
                    break;
            }
        }

    }

    /// <summary>
    /// Mirrors QuickPlay exactly, with the same mode selection, the same 0 to 4 status codes and
    /// the same Overs parameter. The only change is the event suffix "_Tournament", which keeps
    /// tournament match counts separate from quick-play counts.
    /// </summary>
    public void Tournament(int check, int Overs)
    {
        // Exact, case-sensitive match. As in QuickPlay, a mode that is neither "WCC" nor "WPL"
        // falls through to the FCL branch.
        if (CONTROLLER.gameMode == "WCC")
        {
            // 0 Started, 1 Won, 2 Lost, 3 Tie, 4 Forfeit. A code of 5 or more, or a negative code,
            // logs nothing.
            switch (check)
            {
                case 0:
                    FirebaseAnalytics.LogEvent("WCC_Tournament",
                       new Parameter("Started", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 1:
                    FirebaseAnalytics.LogEvent("WCC_Tournament",
                        new Parameter("Won", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 2:
                    FirebaseAnalytics.LogEvent("WCC_Tournament",
                        new Parameter("Lost", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 3:
                    FirebaseAnalytics.LogEvent("WCC_Tournament",
                        new Parameter("Tie", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 4:
                    FirebaseAnalytics.LogEvent("WCC_Tournament",
                        new Parameter("Forfeit", check.ToString()), new Parameter("Overs", Overs));
                    break;
            }
        }
        else if (CONTROLLER.gameMode == "WPL")
        {
            switch (check)
            {
                case 0:
                    FirebaseAnalytics.LogEvent("WPL_Tournament",
                       new Parameter("Started", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 1:
                    FirebaseAnalytics.LogEvent("WPL_Tournament",
                        new Parameter("Won", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 2:
                    FirebaseAnalytics.LogEvent("WPL_Tournament",
                        new Parameter("Lost", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 3:
                    FirebaseAnalytics.LogEvent("WPL_Tournament",
                        new Parameter("Tie", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 4:
                    FirebaseAnalytics.LogEvent("WPL_Tournament",
                        new Parameter("Forfeit", check.ToString()), new Parameter("Overs", Overs));
                    break;
            }
        }
        else
        {
            // Reached for "FCL" and for any other mode string, so events here are not guaranteed
            // to come from an FCL session.
            switch (check)
            {
                case 0:
                    // Example: with gameMode "FCL", Tournament(3, 20) logs FCL_Tournament with
                    // Tie="3" and Overs=20.
                    FirebaseAnalytics.LogEvent("FCL_Tournament",
                       new Parameter("Started", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 1:
                    FirebaseAnalytics.LogEvent("FCL_Tournament",
                        new Parameter("Won", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 2:
                    FirebaseAnalytics.LogEvent("FCL_Tournament",
                        new Parameter("Lost", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 3:
                    FirebaseAnalytics.LogEvent("FCL_Tournament",
                        new Parameter("Tie", check.ToString()), new Parameter("Overs", Overs));
                    break;
                case 4:
                    FirebaseAnalytics.LogEvent("FCL_Tournament",
                        new Parameter("Forfeit", check.ToString()), new Parameter("Overs", Overs));
                    break;
            }
        }

    }

    /// <summary>
    /// Logs one step of a purchase flow for one of five product slots. The result does not depend
    /// on gameMode. currency and value are passed through as given, so the price is recorded as a
    /// string parameter rather than a number.
    /// </summary>
    public void IAP(int ProductID, int check, string currency, string value)
    {
        // ProductID 0 to 3 map to IAP_Pack1 to IAP_Pack4. Every other ProductID, including 4,
        // negative numbers and large values, reaches the final else and is logged as IAP_Pack5.
        if (ProductID == 0)
        {
            // Purchase steps by code: 0 Clicked, 1 Cancelled, 2 Failed, 3 Purchased. Any other
            // code logs nothing, even for a valid product.
            switch (check)
            {
                case 0:
                    // Example: IAP(0, 3, "USD", "0.99") logs IAP_Pack1 with Purchased="3",
                    // Currency="USD" and the price string "0.99".
                    FirebaseAnalytics.LogEvent("IAP_Pack1",
                        new Parameter("Clicked", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
                case 1:
                    FirebaseAnalytics.LogEvent("IAP_Pack1",
                        new Parameter("Cancelled", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
                case 2:
                    FirebaseAnalytics.LogEvent("IAP_Pack1",
                        new Parameter("Failed", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
                case 3:
                    FirebaseAnalytics.LogEvent("IAP_Pack1",
                        new Parameter("Purchased", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
            }
        }

        else if (ProductID == 1)
        {
            // Same 0 to 3 step mapping as the first pack; only the event name changes to
            // IAP_Pack2.
            switch (check)
            {
                case 0:
                    FirebaseAnalytics.LogEvent("IAP_Pack2",
                        new Parameter("Clicked", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
                case 1:
                    FirebaseAnalytics.LogEvent("IAP_Pack2",
                        new Parameter("Cancelled", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
                case 2:
                    FirebaseAnalytics.LogEvent("IAP_Pack2",
                        new Parameter("Failed", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
                case 3:
                    FirebaseAnalytics.LogEvent("IAP_Pack2",
                        new Parameter("Purchased", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
            }
        }

        else if (ProductID == 2)
        {
            // ProductID 2 gives IAP_Pack3, with the same step codes.
            switch (check)
            {
                case 0:
                    FirebaseAnalytics.LogEvent("IAP_Pack3",
                        new Parameter("Clicked", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
                case 1:
                    FirebaseAnalytics.LogEvent("IAP_Pack3",
                        new Parameter("Cancelled", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
                case 2:
                    FirebaseAnalytics.LogEvent("IAP_Pack3",
                        new Parameter("Failed", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
                case 3:
                    FirebaseAnalytics.LogEvent("IAP_Pack3",
                        new Parameter("Purchased", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
            }
        }

        else if (ProductID == 3)
        {
            // ProductID 3 gives IAP_Pack4, with the same step codes.
            switch (check)
            {
                case 0:
                    FirebaseAnalytics.LogEvent("IAP_Pack4",
                        new Parameter("Clicked", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
                case 1:
                    FirebaseAnalytics.LogEvent("IAP_Pack4",
                        new Parameter("Cancelled", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
                case 2:
                    FirebaseAnalytics.LogEvent("IAP_Pack4",
                        new Parameter("Failed", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
                case 3:
                    FirebaseAnalytics.LogEvent("IAP_Pack4",
                        new Parameter("Purchased", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
            }
        }

        else
        {
            // Catch-all product slot. Example: IAP(9, 0, "EUR", "1.99") logs IAP_Pack5 with
            // Clicked="0", because 9 matches none of the earlier ProductID checks.
            switch (check)
            {
                case 0:
                    FirebaseAnalytics.LogEvent("IAP_Pack5",
                        new Parameter("Clicked", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
                case 1:
                    FirebaseAnalytics.LogEvent("IAP_Pack5",
                        new Parameter("Cancelled", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
                case 2:
                    FirebaseAnalytics.LogEvent("IAP_Pack5",
                        new Parameter("Failed", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
                case 3:
                    FirebaseAnalytics.LogEvent("IAP_Pack5",
                        new Parameter("Purchased", check.ToString()), new Parameter("Price", value),
                        new Parameter("Currency", currency), new Parameter("Price", value));
                    break;
            }
        }
    }
    
    /// <summary>
    /// Logs one stage of a rewarded ad request under the single event name RewardedVideo. It does
    /// not read gameMode, so the same event is logged whatever the current mode.
    /// </summary>
    public void RewardedVideo(int check)
    {
        // Stages by code: 0 Request, 1 Filled, 2 Impression, 3 Completion. Any other code logs
        // nothing.
        switch (check)
        {
            case 0:
                // Example: RewardedVideo(0) logs RewardedVideo with Request="0".
                FirebaseAnalytics.LogEvent("RewardedVideo", new Parameter("Request", check.ToString()));
                break;
            case 1:
                FirebaseAnalytics.LogEvent("RewardedVideo", new Parameter("Filled", check.ToString()));
                break;
            case 2:
                FirebaseAnalytics.LogEvent("RewardedVideo", new Parameter("Impression", check.ToString()));
                break;
            case 3:
                FirebaseAnalytics.LogEvent("RewardedVideo", new Parameter("Completion", check.ToString()));
                break;
        }
    }

    /// <summary>
    /// Identical code mapping to RewardedVideo, but logged as FCLRewardedVideo. It also ignores
    /// gameMode, so the caller alone decides which of the two ad events is logged.
    /// </summary>
    public void FCLRewardedVideo(int check)
    {
        // 0 Request, 1 Filled, 2 Impression, 3 Completion. Any other code logs nothing.
        switch (check)
        {
            case 0:
                FirebaseAnalytics.LogEvent("FCLRewardedVideo", new Parameter("Request", check.ToString()));
                break;
            case 1:
                FirebaseAnalytics.LogEvent("FCLRewardedVideo", new Parameter("Filled", check.ToString()));
                break;
            case 2:
                FirebaseAnalytics.LogEvent("FCLRewardedVideo", new Parameter("Impression", check.ToString()));
                break;
            case 3:
                FirebaseAnalytics.LogEvent("FCLRewardedVideo", new Parameter("Completion", check.ToString()));
                break;
        }
    }

    /// <summary>
    /// Logs how far a tournament run progressed, but only when gameMode is exactly "WCC". For every
    /// other mode, including "WPL" and "FCL", the method returns without logging, whatever the
    /// code.
    /// </summary>
    public void TournamentResult(int check)
    {
        // There is no else branch here, unlike in QuickPlay and Tournament, so a call made while
        // another mode is active is dropped.
        if (CONTROLLER.gameMode == "WCC")
        {
            // Codes 0 and 1 are the league stage: League_Completed and League_Failed. From code 2
            // on, knockout results come in groups of four: the stage index is (check - 2) / 4,
            // giving quarter-final, semi-final and final, and the outcome index is (check - 2) %
            // 4, giving Won, Lost, Tie and Forfeit. Valid codes run from 0 to 13.
            switch (check)
            {
                case 0:
                    FirebaseAnalytics.LogEvent("WCCTournamentResults", new Parameter("League_Completed", check.ToString()));
                    break;
                case 1:
                    FirebaseAnalytics.LogEvent("WCCTournamentResults", new Parameter("League_Failed", check.ToString()));
                    break;
                case 2:
                    // Example: check 2 gives (2 - 2) / 4 = 0, the quarter-final stage, and (2 - 2)
                    // % 4 = 0, Won, so the parameter is QuaterFinal_Won="2".
                    FirebaseAnalytics.LogEvent("WCCTournamentResults", new Parameter("QuaterFinal_Won", check.ToString()));
                    break;
                case 3:
                    FirebaseAnalytics.LogEvent("WCCTournamentResults", new Parameter("QuaterFinal_Lost", check.ToString()));
                    break;
                case 4:
                    FirebaseAnalytics.LogEvent("WCCTournamentResults", new Parameter("QuaterFinal_Tie", check.ToString()));
                    break;
                case 5:
                    FirebaseAnalytics.LogEvent("WCCTournamentResults", new Parameter("QuaterFinal_Forfeit", check.ToString()));
                    break;
                case 6:
                    FirebaseAnalytics.LogEvent("WCCTournamentResults", new Parameter("SemiFinal_Won", check.ToString()));
                    break;
                case 7:
                    // Example: check 7 gives 5 / 4 = 1, the semi-final stage, and 5 % 4 = 1, Lost,
                    // so the parameter is SemiFinal_Lost="7".
                    FirebaseAnalytics.LogEvent("WCCTournamentResults", new Parameter("SemiFinal_Lost", check.ToString()));
                    break;
                case 8:
                    FirebaseAnalytics.LogEvent("WCCTournamentResults", new Parameter("SemiFinal_Tie", check.ToString()));
                    break;
                case 9:
                    FirebaseAnalytics.LogEvent("WCCTournamentResults", new Parameter("SemiFinal_Forfeit", check.ToString()));
                    break;
                case 10:
                    // Codes 10 to 13 are the final stage. Code 13 is the highest valid value, and
                    // 14 or more logs nothing.
                    FirebaseAnalytics.LogEvent("WCCTournamentResults", new Parameter("Final_Won", check.ToString()));
                    break;
                case 11:
                    FirebaseAnalytics.LogEvent("WCCTournamentResults", new Parameter("Final_Lost", check.ToString()));
                    break;
                case 12:
                    FirebaseAnalytics.LogEvent("WCCTournamentResults", new Parameter("Final_Tie", check.ToString()));
                    break;
                case 13:
                    FirebaseAnalytics.LogEvent("WCCTournamentResults", new Parameter("Final_Forfeit", check.ToString()));
                    break;
            }
        }
    }

    /// <summary>
    /// Despite its name, this method handles both "WPL" and "FCL". The two branches share one code
    /// table and differ only in event name. Any other mode, including "WCC", logs nothing.
    /// </summary>
    public void WPLTournamentResult(int check)
    {
        // Exact, case-sensitive match. This differs from QuickPlay and Tournament, where any
        // non-WCC, non-WPL mode is treated as FCL: here only the literal "FCL" reaches the second
        // branch.
        if (CONTROLLER.gameMode == "WPL")
        {
            // Codes 0 and 1 are league results. After that come four knockout stages of four
            // outcomes each: stage = (check - 2) / 4 gives Qualifier1, Qualifier2, Eliminator and
            // Final, and outcome = (check - 2) % 4 gives Won, Lost, Tie and Forfeit. Valid codes
            // run from 0 to 17.
            switch (check)
            {
                case 0:
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("League_Completed", check.ToString()));
                    break;
                case 1:
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("League_Failed", check.ToString()));
                    break;
                case 2:
                    // Example: check 5 gives 3 / 4 = 0, Qualifier1, and 3 % 4 = 3, Forfeit, so the
                    // parameter is Qualifier1_Forfeit="5".
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Qualifier1_Won", check.ToString()));
                    break;
                case 3:
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Qualifier1_Lost", check.ToString()));
                    break;
                case 4:
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Qualifier1_Tie", check.ToString()));
                    break;
                case 5:
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Qualifier1_Forfeit", check.ToString()));
                    break;
                case 6:
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Qualifier2_Won", check.ToString()));
                    break;

                case 7:
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Qualifier2_Lost", check.ToString()));
                    break;
                case 8:
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Qualifier2_Tie", check.ToString()));
                    break;
                case 9:
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Qualifier2_Forfeit", check.ToString()));
                    break;
                case 10:
                    // Example: check 12 gives 10 / 4 = 2, Eliminator, and 10 % 4 = 2, Tie, so the
                    // event is WPLTournamentResults with Eliminator_Tie="12".
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Eliminator_Won", check.ToString()));
                    break;
                case 11:
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Eliminator_Lost", check.ToString()));
                    break;
                case 12:
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Eliminator_Tie", check.ToString()));
                    break;
                case 13:
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Eliminator_Forfeit", check.ToString()));
                    break;
                case 14:
                    // Codes 14 to 17 are the final stage. The same code means a different stage in
                    // TournamentResult, where 10 to 13 are finals, so callers must use the table
                    // that matches the method they call.
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Final_Won", check.ToString()));
                    break;
                case 15:
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Final_Lost", check.ToString()));
                    break;
                case 16:
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Final_Tie", check.ToString()));
                    break;
                case 17:
                    FirebaseAnalytics.LogEvent("WPLTournamentResults", new Parameter("Final_Forfeit", check.ToString()));
                    break;
            }
        }
        else if (CONTROLLER.gameMode == "FCL")
        {
            // Same 0 to 17 table as the WPL branch; only the event name changes to
            // FCLTournamentResults.
            switch (check)
            {
                case 0:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("League_Completed", check.ToString()));
                    break;
                case 1:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("League_Failed", check.ToString()));
                    break;
                case 2:
                    // Example: with gameMode "FCL", check 2 logs FCLTournamentResults with
                    // Qualifier1_Won="2".
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Qualifier1_Won", check.ToString()));
                    break;
                case 3:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Qualifier1_Lost", check.ToString()));
                    break;
                case 4:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Qualifier1_Tie", check.ToString()));
                    break;
                case 5:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Qualifier1_Forfeit", check.ToString()));
                    break;
                case 6:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Qualifier2_Won", check.ToString()));
                    break;
                case 7:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Qualifier2_Lost", check.ToString()));
                    break;
                case 8:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Qualifier2_Tie", check.ToString()));
                    break;
                case 9:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Qualifier2_Forfeit", check.ToString()));
                    break;
                case 10:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Eliminator_Won", check.ToString()));
                    break;
                case 11:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Eliminator_Lost", check.ToString()));
                    break;
                case 12:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Eliminator_Tie", check.ToString()));
                    break;
                case 13:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Eliminator_Forfeit", check.ToString()));
                    break;
                case 14:
                    // Example: check 14 gives 12 / 4 = 3, Final, and 12 % 4 = 0, Won, so the
                    // parameter is Final_Won="14".
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Final_Won", check.ToString()));
                    break;
                case 15:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Final_Lost", check.ToString()));
                    break;
                case 16:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Final_Tie", check.ToString()));
                    break;
                case 17:
                    FirebaseAnalytics.LogEvent("FCLTournamentResults", new Parameter("Final_Forfeit", check.ToString()));
                    break;
            }
        }
    }
}
