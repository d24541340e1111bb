/*
 * Builds UI objects from prefabs. A controller type picks a prefab name, and the prefab is loaded
 * from the Prefabs/UI folder through the scene's ResourceManager. It is then instantiated under a
 * parent and renamed, and its controller component is set up and returned. Create looks up the
 * name from the type and hands on to CreateFromPrefabName, which loads the prefab and calls
 * CreatePrefab to instantiate it. Overloads that take a position place the object after it has
 * been created.
 */
using UnityEngine;
using CaltaDex.UI;
using DG.Tweening;
using CaltaDex;
using GuildMaster;

/// <summary>
/// Derives from MonoBehaviour so the static Instantiate from Unity's Object is in reach; the class
/// keeps no instance state.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Folder prefix for prefab loads; a prefab name is appended, so ButtonObject becomes
    /// Prefabs/UI/ButtonObject.
    /// </summary>
    protected const string PrefabPath = "Prefabs/UI/";

    /// <summary>
    /// Instantiates the prefab, names it, parents it and returns its T component. When isLoadDB is
    /// true, SetupComponent is skipped and setup is left to the caller.
    /// </summary>
    private static T CreatePrefab<T>(GameObject parent, string name, GameObject prefab, string imageUIName = "", bool isLoadDB = false) where T : UIBaseObjectController
    {
        GameObject new_object = Instantiate(prefab);
        new_object.name = name;
        // Passing false keeps the prefab's local transform values under the new parent rather than
        // preserving its world placement.
        new_object.transform.SetParent(parent.transform, false);

        T ui_object = new_object.GetComponent<T>();

        if (isLoadDB == false)
        {
            ui_object.SetupComponent(imageUIName);
        }

        return ui_object;
    }

    /// <summary>
    /// Creates the object as the overload below does, then places it at pos. isLoadDB is left false
    /// here, so setup always runs.
    /// </summary>
    public static T CreateFromPrefabName<T>(GameObject parent, string name, string prefabName, Vector2 pos, string imageUIName = "") where T : UIBaseObjectController
    {
        T ui_object = CreateFromPrefabName<T>(parent, name, prefabName, imageUIName);
        ui_object.SetPosition(pos);
        return ui_object;
    }

    public static T CreateFromPrefabName<T>(GameObject parent, string name, string prefabName, string imageUIName = "", bool isLoadDB = false) where T : UIBaseObjectController
    {
        // The ResourceManager is found by GameObject name on every call, so a scene object named
        // exactly ResourceManager must exist.
        ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
        GameObject prefab = resourceManager.LoadResource<GameObject>(PrefabPath + prefabName);

        // A null or empty image UI name falls back to the object name, so
        // Create<NoticeWindowController>(canvas, "NoticeWindow") sets up with NoticeWindow.
        if (string.IsNullOrEmpty(imageUIName))
        {
            imageUIName = name;
        }

        T ui_object = CreatePrefab<T>(parent, name, prefab, imageUIName, isLoadDB);
        return ui_object;
    }

    /// <summary>
    /// This is the main entry: it maps T to its prefab name and then creates the object. The object
    /// name is separate from the prefab, so Create&lt;DialogObjectController&gt;(canvas,
    /// "DialogObject") loads Prefabs/UI/DialogWindow and names the instance DialogObject.
    /// </summary>
    public static T Create<T>(GameObject parent, string name, string imageUIName = "", bool isLoadDB = false) where T : UIBaseObjectController
    {
        string prefabName = GetPrefabName<T>();

        // A type with no mapping logs an error and returns null instead of throwing, so callers of
        // this overload receive null.
        if (string.IsNullOrEmpty(prefabName))
        {
            Debug.LogErrorFormat("該当するクラスがありません。:{0}", typeof(T));
            return null;
        }

        // isLoadDB passes through unchanged to CreatePrefab, where true skips SetupComponent.
        T ui_object = CreateFromPrefabName<T>(parent, name, prefabName, imageUIName, isLoadDB);
        return ui_object;
    }

    /// <summary>
    /// Places the object only after creation and setup have finished; for an unmapped type the null
    /// result reaches SetPosition here.
    /// </summary>
    public static T Create<T>(GameObject parent, string name, Vector2 pos, string imageUIName = "") where T : UIBaseObjectController
    {
        T ui_object = Create<T>(parent, name, imageUIName);
        ui_object.SetPosition(pos);
        return ui_object;
    }

    /// <summary>
    /// Returns the prefab name for exactly T, or an empty string when T is not listed. A subclass
    /// of a listed controller does not match, since the typeof comparison is exact.
    /// </summary>
    public static string GetPrefabName<T>() where T : UIBaseObjectController
    {
        string prefab_name = string.Empty;

        // This test stands apart from the else-if chain below; for ButtonController none of the
        // chain's types match, so ButtonObject is kept.
        if (typeof(T) == typeof(ButtonController))
        {
            prefab_name = "ButtonObject";
        }

        // The chain tests types in order and stops at the first match. Where a type appears twice,
        // as PopupMenuController does, the first entry sets the result.
        if (typeof(T) == typeof(ControlPanel))
        {
            prefab_name = "ControlPanel";
        }
        else if (typeof(T) == typeof(RepeatButtonController))
        {
            prefab_name = "RepeatButtonObject";
        }
        else if (typeof(T) == typeof(SliderController))
        {
            prefab_name = "SliderObject";
        }
        else if (typeof(T) == typeof(ImageController))
        {
            prefab_name = "ImageController";
        }
        else if (typeof(T) == typeof(ToggleButtonController))
        {
            prefab_name = "ToggleButtonObject";
        }
        else if (typeof(T) == typeof(TextToggleButtonController))
        {
            prefab_name = "TextToggleButtonObject";
        }
        else if (typeof(T) == typeof(MultiToggleButtonController))
        {
            prefab_name = "MultiToggleButtonObject";
        }
        else if (typeof(T) == typeof(RadioButtonController))
        {
            prefab_name = "RadioButtonObject";
        }
        else if (typeof(T) == typeof(SelectionObjectController))
        {
            // SelectionObject is the prefab SelectWrapper's menu is built from, whatever name it
            // gives the instance.
            prefab_name = "SelectionObject";
        }
        else if (typeof(T) == typeof(LogPanelController))
        {
            prefab_name = "LogPanel";
        }
        else if (typeof(T) == typeof(LogPanelViewController))
        {
            prefab_name = "LogPanelView";
        }
        else if (typeof(T) == typeof(FilePanelController))
        {
            prefab_name = "FilePanel";
        }
        else if (typeof(T) == typeof(FilePanelViewController))
        {
            prefab_name = "FilePanelView";
        }
        else if (typeof(T) == typeof(NoticeWindowController))
        {
            // NoticeWindowController maps to NoticeWindow, the prefab DialogWrapper.NoticeSet
            // creates.
            prefab_name = "NoticeWindow";
        }
        else if (typeof(T) == typeof(DialogObjectController))
        {
            // DialogObjectController loads DialogWindow, not a prefab named after the DialogObject
            // name DialogWrapper passes.
            prefab_name = "DialogWindow";
        }
        else if (typeof(T) == typeof(PopupMenuController))
        {
            prefab_name = "PopupMenuController";
        }
        else if (typeof(T) == typeof(MusicPlayerController))
        {
            prefab_name = "MusicPlayerPanel";
        }
        else if (typeof(T) == typeof(SaveLoadController))
        {
            prefab_name = "SaveLoadController";
        }
        else if (typeof(T) == typeof(CGViewController))
        {
            prefab_name = "CGViewController";
        }
        else if (typeof(T) == typeof(ConfigController))
        {
            prefab_name = "ConfigController";
        }
        else if (typeof(T) == typeof(MessageWindowController))
        {
            prefab_name = "MessageWindowController";
        }
        else if (typeof(T) == typeof(GraphicController))
        {
            // GraphicWrapper.Initialize creates this type, passing GraphicController as both the
            // object name and the image UI name.
            prefab_name = "GraphicController";
        }
        else if (typeof(T) == typeof(GraphicObjectController))
        {
            prefab_name = "GraphicObject";
        }
        else if (typeof(T) == typeof(GalleryButtonArrowController))
        {
            prefab_name = "GalleryButtonArrow";
        }
        else if (typeof(T) == typeof(GalleryViewController))
        {
            prefab_name = "GalleryViewController";
        }
        else if (typeof(T) == typeof(BacklogController))
        {
            prefab_name = "BacklogController";
        }
        else if (typeof(T) == typeof(PopupMenuController))
        {
            prefab_name = "PopupMenuController";
        }
        else if (typeof(T) == typeof(SideQuestPanel))
        {
            prefab_name = "SideQuestPanel";
        }
        else if (typeof(T) == typeof(QuestPanel))
        {
            prefab_name = "QuestPanel";
        }
        else if (typeof(T) == typeof(DropdownController))
        {
            prefab_name = "DropdownController";
        }
        else if (typeof(T) == typeof(ShopController))
        {
            prefab_name = "ShopSceneController";
        }
        else if (typeof(T) == typeof(GuildController))
        {
            prefab_name = "GuildSceneController";
        }
        else if (typeof(T) == typeof(ShopItemImage))
        {
            prefab_name = "ShopItemImage";
        }
        else if (typeof(T) == typeof(ItemIcon))
        {
            prefab_name = "ItemListImage";
        }
        else if (typeof(T) == typeof(CharaItemImage))
        {
            prefab_name = "CharaItemImage";
        }
        else if (typeof(T) == typeof(AdventurerListController))
        {
            prefab_name = "AdventurerListSceneController";
        }
        else if (typeof(T) == typeof(AdventurerDetailController))
        {
            prefab_name = "AdventurerDetailSceneController";
        }
        else if (typeof(T) == typeof(DispatchController))
        {
            prefab_name = "DispatchSceneController";
        }
        else if (typeof(T) == typeof(IconSkill))
        {
            prefab_name = "IconSkill";
        }
        else if (typeof(T) == typeof(QuestController))
        {
            prefab_name = "QuestSceneController";
        }
        else if (typeof(T) == typeof(SideQuestController))
        {
            prefab_name = "SideQuestSceneController";
        }
        else if (typeof(T) == typeof(QuestOrderParts))
        {
            prefab_name = "QuestOrderParts";
        }
        else if (typeof(T) == typeof(SideQuestOrderParts))
        {
            prefab_name = "SideQuestOrderParts";
        }
        else if (typeof(T) == typeof(ItemListController))
        {
            prefab_name = "ItemListSceneController";
        }
        else if (typeof(T) == typeof(BackpackController))
        {
            prefab_name = "BackpackSceneController";
        }
        else if (typeof(T) == typeof(BackpackItemImage))
        {
            prefab_name = "BackpackItemImage";
        }
        else if (typeof(T) == typeof(JudgeController))
        {
            prefab_name = "JudgeSceneController";
        }
        else if (typeof(T) == typeof(EmployController))
        {
            prefab_name = "EmploySceneController";
        }
        else if (typeof(T) == typeof(EmployDetailController))
        {
            prefab_name = "EmployDetailSceneController";
        }
        else if (typeof(T) == typeof(PartySetController))
        {
            prefab_name = "PartySetSceneController";
        }
        else if (typeof(T) == typeof(SidequestReportController))
        {
            prefab_name = "SidequestReportSceneController";
        }
        else if (typeof(T) == typeof(BattleReportController))
        {
            prefab_name = "BattleReportSceneController";
        }
        else if (typeof(T) == typeof(QuestReportController))
        {
            prefab_name = "QuestReportSceneController";
        }
        else if (typeof(T) == typeof(DungeonSearchController))
        {
            prefab_name = "DungeonSearchSceneController";
        }
        else if (typeof(T) == typeof(CharaSkillIcon))
        {
            prefab_name = "CharaSkillIcon";
        }
        else if (typeof(T) == typeof(MapResearchController))
        {
            prefab_name = "MapResearchController";
        }
        else if (typeof(T) == typeof(battle_area_command))
        {
            prefab_name = "battle_area_command";
        }
        else if (typeof(T) == typeof(AdventureController))
        {
            prefab_name = "AdventureController";
        }
        else if (typeof(T) == typeof(BootController))
        {
            prefab_name = "BootController";
        }
        else if (typeof(T) == typeof(CGSceneMusicGalleryController))
        {
            prefab_name = "CGSceneMusicGalleryController";
        }
        else if (typeof(T) == typeof(SaveLoadController))
        {
            prefab_name = "SaveLoadController";
        }
        else if (typeof(T) == typeof(ConfigController))
        {
            prefab_name = "ConfigController";
        }
        else if (typeof(T) == typeof(TitleController))
        {
            prefab_name = "TitleController";
        }
        else if (typeof(T) == typeof(DebugScreenController))
        {
            prefab_name = "DebugScreenController";
        }
        else if (typeof(T) == typeof(HelpController))
        {
            prefab_name = "HelpController";
        }
        else if (typeof(T) == typeof(MapResearchController))
        {
            prefab_name = "MapResearchController";
        }
        // If nothing matched, the empty default is returned, which Create treats as an unknown
        // type.
        return prefab_name;
    }
}
