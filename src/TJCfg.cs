/*
 * Stores remote config state: module on/off strings, ad ratios per type, and a queue of actions
 * held until config is true.
 */
using System;
using System.Collections.Generic;
using VELMENEX.DevKit;

/// <summary>
/// 远程配置：广告比例、模块开关，以及等待配置到达的动作。
/// </summary>
public static class TJCfg
{
    public static bool adOpen;
    public static bool config;

    private static List<Action> waitActions = new List<Action>();
    private static Dictionary<string, string> moduleStates = new Dictionary<string, string>();
    private static Dictionary<string, float> adsRatios = new Dictionary<string, float>();

    public enum ModuleType
    {
        wugan,
    }

    public class Api : KBI<Api>
    {
    }

    /// <summary>
    /// Keeps the action until config arrives, then runs every kept action once.
    /// </summary>
    public static void WaitForData(Action a)
    {
        if (a != null)
        {
            waitActions.Add(a);
        }
        if (config)
        {
            // The list is swapped out before the actions run, so an action that calls WaitForData
            // again cannot change the list being looped over, and each kept action runs exactly
            // once.
            var actions = waitActions;
            waitActions = new List<Action>();
            foreach (var action in actions)
            {
                action();
            }
        }
    }

    public static bool GetModuleState(ModuleType type)
    {
        string state;
        // Only an exact "off" disables a module; a missing module or any other state counts as on.
        return !(moduleStates.TryGetValue(type.ToString(), out state) && state == "off");
    }

    public static void SetModuleState(string type, string state)
    {
        moduleStates[type] = state;
    }

    public static float GetAdsRatio(string type)
    {
        float ratio;
        // An unknown type gives 0.
        return adsRatios.TryGetValue(type, out ratio) ? ratio : 0;
    }

    public static void SetAdsRatio(string type, float ratio)
    {
        adsRatios[type] = ratio;
    }
}
