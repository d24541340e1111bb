/*
 * Wires a fixed sequence of child buttons to scene transitions when the object starts. Releasing a
 * button pushes a freshly built scene controller onto the SceneManager, except the last button,
 * which stores map 1 in SelectMap and loads the DungeonSearch scene by name. After wiring, the
 * object deactivates itself, which also hides the child buttons until something reactivates it.
 */
using CaltaDex.AdvSystem;
using System.Collections.Generic;
using UnityEngine;
using CaltaDex.UI;
using GuildMaster;

/// <summary>
/// シーン遷移して良さそう
/// </summary>
public class DebugSceneLoad : MonoBehaviour
{
    /// <summary>
    /// Filled in Start; a button's index in this list decides which scene that button opens.
    /// </summary>
    List<ButtonController> buttonList = new List<ButtonController>();
    void Start()
	{
        // The list is filled in hierarchy order and skips inactive children, so reordering or
        // disabling a child shifts every later mapping. Fewer than 15 buttons makes a later index
        // throw ArgumentOutOfRangeException.
        GetComponentsInChildren<ButtonController>(buttonList);

        // Each press builds a new controller instance, so repeated presses add separate scene
        // instances.
        buttonList[0].onUp.AddListener(() =>
        {
            SceneManager.Instance.AddScene(new GuildMaster.AdventurerListSceneController());
        });
        buttonList[1].onUp.AddListener(() =>
        {
            SceneManager.Instance.AddScene(new GuildMaster.BackpackSceneController());
        });
        buttonList[2].onUp.AddListener(() =>
        {
            SceneManager.Instance.AddScene(new GuildMaster.BattleReportSceneController());
        });
        buttonList[3].onUp.AddListener(() =>
        {
            SceneManager.Instance.AddScene(new GuildMaster.DispatchSceneController());
        });
        buttonList[4].onUp.AddListener(() =>
        {
            SceneManager.Instance.AddScene(new GuildMaster.EmploySceneController());
        });
        buttonList[5].onUp.AddListener(() =>
        {
            SceneManager.Instance.AddScene(new GuildMaster.ItemListSceneController());
        });
        buttonList[6].onUp.AddListener(() =>
        {
            SceneManager.Instance.AddScene(new GuildMaster.JudgeSceneController());
        });
        buttonList[7].onUp.AddListener(() =>
        {
            SceneManager.Instance.AddScene(new GuildMaster.PartySetSceneController());
        });
        buttonList[8].onUp.AddListener(() =>
        {
            SceneManager.Instance.AddScene(new GuildMaster.QuestSceneController());
        });
        buttonList[9].onUp.AddListener(() =>
        {
            SceneManager.Instance.AddScene(new GuildMaster.SideQuestSceneController());
        });
        buttonList[10].onUp.AddListener(() =>
        {
            SceneManager.Instance.AddScene(new GuildMaster.ShopSceneController());
        });
        buttonList[11].onUp.AddListener(() =>
        {
            SceneManager.Instance.AddScene(new GuildMaster.SidequestReportSceneController());
        });
        buttonList[12].onUp.AddListener(() =>
        {
            SceneManager.Instance.AddScene(new GuildMaster.QuestReportSceneController());
        });
        buttonList[13].onUp.AddListener(() =>
        {
            SceneManager.Instance.AddScene(new GuildMaster.DungeonSearchSceneController());
        });
        buttonList[14].onUp.AddListener(() =>
        {
            // Unlike the other buttons, this one switches scenes by name rather than adding a
            // controller, and it sets map 1 in SelectMap before loading.
            SelectMap.Set(1);
            SceneManager.Instance.LoadScene("DungeonSearch");
        });
        // Deactivating this object also hides every child button, but the listeners added above
        // stay registered.
        this.gameObject.SetActive(false);
    }
}
