/*
 * Builds each level's objects in code and registers the builders with the engine by name. Register
 * has to run before a level is loaded, and each builder makes a fresh hierarchy from small helpers
 * that create objects, add components and wire fields between them. BuildMain lays out the viewer:
 * database, orbit camera, a test model, an inactive prefab holder, the UI root with its panels,
 * and finally the Game controllers. BuildTest reuses it and adds test scripts to objects it finds
 * by name. Names matter, because Child, GameObject.Find and the player's path commands all look
 * objects up by name.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: the levels that the engine would load from its scene files, built in code. Intro
/// loads Main, the viewer; Menu holds the menu scripts; Test is Main with the test and demo scripts.
/// The systems are placeholder model files in Levels/. Widgets sit in screen pixels around the
/// centre of the UI camera, which is far from the model so that the model's rays never meet them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// BuildMain gives DB one AnatomySystems entry per name, in this order; the same strings serve
	/// as tags, such as 'Skeletal System' on the test parts and data views.
	/// </summary>
	public static readonly string[] Systems = { "Skeletal System", "Muscular System", "Urinary System", "Reproductive System", "Digestive System", "Respiratory System", "Nervous System", "Circulatory System" };

	public static void Register()
	{
		// Only the builders are stored here; each one runs when the engine loads its level.
		Engine.RegisterLevel("Intro", BuildIntro);
		Engine.RegisterLevel("Main", BuildMain);
		Engine.RegisterLevel("Menu", BuildMenu);
		Engine.RegisterLevel("Test", BuildTest);
	}

	#region building blocks

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		// The position is local to the parent, or world when there is none, with z always 0. With
		// active false the object is inactive before any component is added to it.
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	static UILabel Label(GameObject parent, string name, string text, float x = 0, float y = 0)
	{
		// The label gets its own child object, named by name and placed at x, y under the parent.
		UILabel label = Obj(name, parent, x, y).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(GameObject go, string spriteName)
	{
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>A widget that takes clicks: a sprite, a collider and, with a caption, a label.</summary>
	static GameObject Button(GameObject parent, string name, string spriteName, float x, float y, string caption = null, bool active = true)
	{
		// Every button gets an 80 by 30 by 1 box collider in the same units as its pixel position;
		// with a caption, a child named 'Label' holds the text.
		GameObject go = Obj(name, parent, x, y, active);
		Sprite(go, spriteName);
		go.AddComponent<BoxCollider>().size = new Vector3(80, 30, 1);
		if (caption != null) Label(go, "Label", caption);
		return go;
	}

	static UICheckbox Checkbox(GameObject parent, string name, float x, float y, string caption, bool startsChecked)
	{
		// A checkbox is a button with the 'Checkbox' sprite plus a UICheckbox; the caption may be
		// null, and then no label child is made.
		GameObject go = Button(parent, name, "Checkbox", x, y, caption);
		UICheckbox checkbox = go.AddComponent<UICheckbox>();
		checkbox.startsChecked = startsChecked;
		return checkbox;
	}

	static UIInput Input(GameObject parent, string name, float x, float y, string text)
	{
		GameObject go = Button(parent, name, "Input", x, y);
		UIInput input = go.AddComponent<UIInput>();
		// The child label is assigned before the text, and both hold the same starting text.
		input.label = Label(go, "Label", text);
		input.text = text;
		return input;
	}

	static T Panel<T>(GameObject go) where T : Component
	{
		// UIPanel and UIDraggablePanel are added to the same object before T, so a caller can
		// reach the draggable panel through GetComponent on the returned component.
		go.AddComponent<UIPanel>();
		go.AddComponent<UIDraggablePanel>();
		return go.AddComponent<T>();
	}

	/// <summary>The UI root far below the model, its camera and the anchor the widgets hang on.</summary>
	static GameObject UI(out Camera uiCamera)
	{
		// The root sits at y -100000, and the UI camera sits 1000 units behind it on z.
		GameObject root = Obj("UI Root (2D)", null, 0, -100000);
		root.AddComponent<UIRoot>();
		GameObject cam = Obj("Camera", root);
		cam.tag = "NGUICamera";
		cam.transform.localPosition = new Vector3(0, 0, -1000);
		uiCamera = cam.AddComponent<Camera>();
		uiCamera.orthographic = true;
		// Half the screen height as orthographic size makes one world unit one screen pixel, so
		// widget positions read as pixels from the screen centre: at 768 pixels high, the size of
		// 384 spans y -384 to 384.
		uiCamera.orthographicSize = Screen.height / 2f;
		cam.AddComponent<UICamera>();
		// Widgets hang on this Anchor, and the player's UIPath stops at Anchor and the root, so
		// printed paths start below it.
		return Obj("Anchor", root);
	}

	static GameObject Dialog<T>(GameObject parent, string name, string text, params string[] buttons) where T : Component
	{
		// Dialogs start inactive at x -1000.
		GameObject dialog = Obj(name, parent, -1000, 0, false);
		Sprite(dialog, "Dialog");
		Label(dialog, "Text", text, 0, 40);
		// Buttons are spaced 100 apart and centred: with three buttons they sit at x -100, 0 and
		// 100, and with two at -50 and 50. Each button is named and captioned by its string, which
		// Child later uses to find it.
		for (int i = 0; i < buttons.Length; i++) Button(dialog, buttons[i], "Button", (i - (buttons.Length - 1) / 2f) * 100, -40, buttons[i]);
		// T is added last, after the text and buttons exist.
		dialog.AddComponent<T>();
		return dialog;
	}

	static GameObject Child(GameObject go, string name)
	{
		// includeInactive is true because dialogs and the prefab holder are inactive. The search
		// includes go itself, the first match wins, and First throws when no object has the name.
		return go.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
	}

	/// <summary>A hierarchy or search element: its state button and its label.</summary>
	static GameObject Element(GameObject holder, string name)
	{
		// Each element holds a state button 'HButton' at x -100 and a label 'HLabel' showing the
		// element's own name; the label's 160 by 30 collider lets the name itself take clicks.
		GameObject element = Obj(name, holder);
		Button(element, "HButton", "SolidState", -100, 0);
		Label(element, "HLabel", name, 20, 0).gameObject.AddComponent<BoxCollider>().size = new Vector3(160, 30, 1);
		return element;
	}

	#endregion

	static void BuildIntro()
	{
		Camera uiCamera;
		GameObject anchor = UI(out uiCamera);
		// IntroControl gets the slider on Progress and loads Main next.
		GameObject intro = Obj("Intro", anchor);
		Label(intro, "Title", "Loading...", 0, 40);
		GameObject progress = Obj("Progress", intro);
		Sprite(progress, "ProgressBar");
		IntroControl control = intro.AddComponent<IntroControl>();
		control.progress = progress.AddComponent<UISlider>();
		control.LevelToLoad = "Main";
	}

	static void BuildTest()
	{
		// Main is built first, so the Find calls below can see its active objects. In Main the UI
		// camera is the one object named Camera; the other cameras are 'Main Camera' and 'Viewport
		// Camera'.
		BuildMain();
		GameObject.Find("Camera").AddComponent<NGUICameraHover>();
		Obj("Demo").AddComponent<delegates>();
		Obj("OnEnable Test").AddComponent<OnEnableScript>();
		GameObject.Find("Test Part 1").AddComponent<visibilityTest>();
	}

	static void BuildMain()
	{
		GameObject database = Obj("Database");
		// Each system name becomes one AnatomySystems entry with only its name set.
		database.AddComponent<DB>().aSystems = Systems.Select(s => new AnatomySystems { name = s }).ToArray();

		GameObject target = Obj("Camera Target");
		// The target sits at y 3.4, the same height as the test model, and the orbit starts 12
		// units from it.
		target.transform.position = new Vector3(0, 3.4f, 0);
		GameObject mainCamera = Obj("Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		TBDragOrbit orbit = mainCamera.AddComponent<TBDragOrbit>();
		orbit.target = target.transform;
		orbit.initialDistance = 12;
		CameraControlller cameraControl = mainCamera.AddComponent<CameraControlller>();
		cameraControl.CameraTarget = target;
		cameraControl.Orbit = orbit;

		Obj("FingerGestures").AddComponent<FingerGestures>();
		SearchDummyObjectControl searchDummy = Obj("SEARCHDUMMY").AddComponent<SearchDummyObjectControl>();
		Obj("AdManagerAndroid");

		// A small model behind the camera, not yet tagged as groups, for the test buttons and the
		// editor tools.
		GameObject testModel = Obj("Test Model");
		// The test model is 40 units behind the origin on z.
		testModel.transform.position = new Vector3(0, 3.4f, -40);
		GameObject testGroup = Obj("Test Group", testModel);
		for (int i = 1; i <= 2; i++)
		{
			// i * 2 - 3 places Test Part 1 at x -1 and Test Part 2 at x 1.
			GameObject part = Obj("Test Part " + i, testGroup, i * 2 - 3);
			part.tag = "Skeletal System";
			// Each part gets its own material with the Diffuse shader, the shader that
			// MakeSolidNoNotify also sets.
			part.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
			part.AddComponent<MeshCollider>();
		}
		GameObject editorTools = Obj("Editor Tools");
		ChangeTags changeTags = Obj("ChangeTags", editorTools).AddComponent<ChangeTags>();
		changeTags.ROOT = testModel;
		changeTags.tag = "Skeletal System Group";
		Obj("RemoveColliders", editorTools).AddComponent<RemoveColliders>().ROOT = testModel;
		TurnOffRenderers turnOffRenderers = Obj("TurnOffRenderers", editorTools).AddComponent<TurnOffRenderers>();
		turnOffRenderers.ROOT = testModel;
		turnOffRenderers.off = true;

		// Prefabs: templates under an inactive holder.
		GameObject prefabs = Obj("Prefabs", null, 0, 0, false);
		UIAtlas atlas = Obj("Atlas", prefabs).AddComponent<UIAtlas>();
		GameObject groupElement = Element(prefabs, "GroupElement");
		GameObject objectElement = Element(prefabs, "ObjectElement");
		GameObject groupElementDesktop = Element(prefabs, "GroupElement_Desktop");
		GameObject objectElementDesktop = Element(prefabs, "ObjectElement_Desktop");
		GameObject searchElement = Obj("SearchElement", prefabs);
		Input(searchElement, "Input", 0, 0, "Search...");
		Button(searchElement, "Exit", "ExitSearch", 120, 0).AddComponent<ExitSearch>();
		GameObject skullView = Button(prefabs, "Skull View", "Button", 0, 0, "Skull");
		DataViewControl skullViewControl = skullView.AddComponent<DataViewControl>();
		skullViewControl.objectToFocus = "Cranium";
		// Each DataViewSystem names, for one system tag, the groups and objects to show and to
		// hide; objectToFocus names the part the view centres on.
		skullViewControl.dataViewSystem = new[] { new DataViewSystem { tag = "Skeletal System", groupToUnhide = new[] { "Skull" }, groupToHide = new[] { "Limbs" }, objectsToUnhide = new string[0], objectsToHide = new[] { "Mandible" } } };
		GameObject heartView = Button(prefabs, "Heart View", "Button", 0, 0, "Heart");
		DataViewControl heartViewControl = heartView.AddComponent<DataViewControl>();
		heartViewControl.objectToFocus = "Heart";
		heartViewControl.dataViewSystem = new[] { new DataViewSystem { tag = "Circulatory System", groupToUnhide = new[] { "Heart Group" }, groupToHide = new[] { "Vessels" }, objectsToUnhide = new string[0], objectsToHide = new string[0] } };
		GameObject exitViews = Button(prefabs, "Exit Views", "Button", 0, 0, "Exit views");
		exitViews.AddComponent<ExitDataViewsButton>();
		// Each DataView ties a system tag to its view buttons; the Data tab's views control
		// receives this array.
		DataView[] dataViews = { new DataView { tag = "Skeletal System", viewButtons = new[] { skullView } }, new DataView { tag = "Circulatory System", viewButtons = new[] { heartView } } };

		Camera uiCamera;
		GameObject anchor = UI(out uiCamera);
		// anchor's parent is the UI root, so the resolution switcher sits on the root.
		anchor.transform.parent.gameObject.AddComponent<ResolutionSwitchController>();

		GameObject background = Obj("Background", anchor);
		ResolutionCheckForTransparency transparency = background.AddComponent<ResolutionCheckForTransparency>();
		transparency.background = Sprite(background, "Background");
		transparency.alpha = 0.6f;
		// Both the background and the black border compare against a screen width of 1024.
		transparency.screenWidth = 1024;
		GameObject blackBorder = Obj("BlackBorder", anchor);
		Sprite(blackBorder, "BlackBorder");
		blackBorder.AddComponent<BlackBackgroundCheck>().screenWidth = 1024;

		// Progress: the loader's bar, the static message, the model preparation.
		GameObject dynamic = Obj("Dynamic", anchor, 0, -300);
		Obj("Slider", dynamic).AddComponent<UISlider>();
		Label(dynamic, "Label", "", 0, 20);
		// At x -1000 this lies outside a 1024-wide screen, whose half-width is 512; several
		// dialogs and holders below use the same offset.
		GameObject staticProgress = Obj("StaticProgress", anchor, -1000, 0);
		staticProgress.AddComponent<StaticProgress>().progressLabel = Label(staticProgress, "Label", "");
		// PrepareObject receives the test model as the object to prepare.
		Obj("PrepareModel", anchor).AddComponent<PrepareObject>().prefabToPrepare = testModel;

		// Dialogs.
		GameObject dialogs = Obj("Dialogs", anchor);
		GameObject goPro = Dialog<GoPro>(dialogs, "GoPro", "This system is in the Pro version. Get it now?", "YES", "NO");
		// Child finds the buttons Dialog made from the button names, so each caption and its field
		// wiring share one string.
		goPro.GetComponent<GoPro>().YES = Child(goPro, "YES");
		goPro.GetComponent<GoPro>().NO = Child(goPro, "NO");
		GameObject warning = Dialog<SystemsLoadCountWarning>(dialogs, "SystemsWarning", "Many systems are loaded: the program may slow down.", "OK");
		warning.GetComponent<SystemsLoadCountWarning>().OK = Child(warning, "OK");
		GameObject exitDialog = Dialog<ExitAppDialog>(dialogs, "ExitDialog", "Do you want to quit?", "YES", "NO", "RATE");
		ExitAppDialog exitControl = exitDialog.GetComponent<ExitAppDialog>();
		exitControl.YES = Child(exitDialog, "YES");
		exitControl.NO = Child(exitDialog, "NO");
		exitControl.RATE = Child(exitDialog, "RATE");
		// Built without Dialog, so this one has no dialog sprite and no component; SupportFreeApp,
		// on an inactive child of SupportFreeAppGO, holds it and its buttons.
		GameObject supportDialog = Obj("SupportFreeAppDialog", dialogs, -1000, 0, false);
		Label(supportDialog, "Text", "Enjoying the free version? Support it by getting the Pro one!", 0, 40);
		Button(supportDialog, "YES", "Button", -50, -40, "YES");
		Button(supportDialog, "NO", "Button", 50, -40, "NO");
		GameObject supportGO = Obj("SupportFreeAppGO", anchor);
		SupportFreeApp support = Obj("SupportFreeApp", supportGO, 0, 0, false).AddComponent<SupportFreeApp>();
		support.SupportFreeAppDialog = supportDialog;
		support.YES = Child(supportDialog, "YES");
		support.NO = Child(supportDialog, "NO");
		GameObject notice = Obj("Notice", anchor, 0, -360);
		// The Notice holder is active but its label starts inactive.
		Label(notice, "NoticeText", "Free version: a system a time is best in the browser.").gameObject.SetActive(false);
		GameObject exitFullscreen = Obj("ExitFullscreen", anchor, -1000, 300);
		// EXIT_FULLSCREEN is a button child of ExitFullscreen, which sits at (-1000, 300).
		exitFullscreen.AddComponent<ExitFullscreen>().EXIT_FULLSCREEN = Button(exitFullscreen, "EXIT_FULLSCREEN", "ExitFullscreen", 0, 0);

		// Controls help window.
		GameObject infoWindow = Obj("InfoWindow", anchor, 0, 0, false);
		GameObject touchInfo = Obj("TouchInfo", infoWindow);
		touchInfo.AddComponent<Animation>();
		Sprite(touchInfo, "TouchControls");
		GameObject infoClose = Button(touchInfo, "Close", "Close", 150, 120);
		UICheckbox infoShowOnStart = Checkbox(touchInfo, "ShowOnStart", 0, -120, "Show on start", true);
		GameObject panelInfo = Obj("PanelInfo", infoWindow, 0, -200);
		panelInfo.AddComponent<Animation>();
		ControlsInfo controlsInfo = Obj("ControlsInfo", anchor).AddComponent<ControlsInfo>();
		controlsInfo.touchControlsInfoWindow = touchInfo;
		controlsInfo.touchControlsInfoWindowCloseButton = infoClose;
		controlsInfo.InfoWindow = infoWindow;
		controlsInfo.showOnStartCheck = infoShowOnStart.gameObject;
		controlsInfo.panelControlsInfoWindow = panelInfo;

		// Top bar: names, the state of the selection, tools and reset buttons.
		GameObject top = Obj("Top", anchor);
		top.AddComponent<PanelCentering>();
		GameObject objectName = Obj("ObjectName", top, 0, -20);
		UILabel objectNameLabel = Label(objectName, "Label", "");
		objectName.AddComponent<ObjectNameControl>().objectName = objectNameLabel;
		GameObject hoverName = Obj("HoverName", top, 0, -45);
		UILabel hoverNameLabel = Label(hoverName, "Label", "");
		hoverName.AddComponent<ObjectHoverNameControl>().label = hoverNameLabel;
		GameObject stateButton = Button(top, "StateButton", "Button", -300, -30);
		CycleObjectStates cycleObjectStates = stateButton.AddComponent<CycleObjectStates>();
		cycleObjectStates.atlas = atlas;
		cycleObjectStates.label = Label(stateButton, "Label", "");
		// The state icon lives on a child named 'State' and starts as SolidState; this control and
		// the isolate control share the one atlas from the prefabs.
		cycleObjectStates.sprite = Obj("State", stateButton).AddComponent<UISlicedSprite>();
		cycleObjectStates.sprite.spriteName = "SolidState";
		Button(top, "ResetButton", "ResetCamera", -200, -30).AddComponent<ResetCameraButton>();
		GameObject toolsButton = Button(top, "ToolsButton", "test_slideout", -400, -30);

		// Tools panel, shown by the tools button.
		GameObject toolsHolder = Obj("ToolsHolder", anchor, 0, -340);
		toolsHolder.AddComponent<Animation>();
		// The panel starts inactive under an active, animated holder at y -340, and
		// GUIToolsControl gets the toggle button, its sprite and the panel.
		GameObject tools = Obj("ToolsPanel", toolsHolder, 0, 0, false);
		UIPanel toolsUIPanel = tools.AddComponent<UIPanel>();
		GameObject toolsBackground = Obj("Background", tools);
		Sprite(toolsBackground, "ToolsBackground");
		toolsBackground.AddComponent<ToolsBackgroundFix>();
		GUIToolsControl toolsControl = Obj("ToolsControl", anchor).AddComponent<GUIToolsControl>();
		toolsControl.toggleButton = toolsButton;
		toolsControl.iconSprite = toolsButton.GetComponent<UISprite>();
		toolsControl.toolsPanel = tools;
		// Tool buttons sit in one row 50 pixels apart from x -450 to 150, with the region slider
		// at 250 and Help and Exit at 400 and 450; a second row at y 40 holds X and the three load
		// buttons.
		Button(tools, "CycleStates", "CycleStates", -450, 0).AddComponent<CycleStates>();
		GameObject hideTool = Button(tools, "HideTool", "SelectObject", -400, 0);
		hideTool.AddComponent<HideObjectTool>().icon = hideTool.GetComponent<UISprite>();
		Button(tools, "RotateLeft", "RotateLeft", -350, 0).AddComponent<LeftRotateCameraButton>();
		Button(tools, "RotateRight", "RotateRight", -300, 0).AddComponent<RightRotateCameraButton>();
		ZoomIn zoomIn = Button(tools, "ZoomIn", "ZoomIn", -250, 0).AddComponent<ZoomIn>();
		zoomIn.OrbitCam = mainCamera;
		zoomIn.sensitivity = 2;
		ZoomOut zoomOut = Button(tools, "ZoomOut", "ZoomOut", -200, 0).AddComponent<ZoomOut>();
		zoomOut.OrbitCam = mainCamera;
		zoomOut.sensitivity = 2;
		Button(tools, "Autorotate", "Autorotate", -150, 0).AddComponent<Autorotate>();
		// This checkbox has a null caption, so it has no label child.
		UICheckbox assisted = Checkbox(tools, "AssistedZoom", -100, 0, null, true);
		assisted.gameObject.AddComponent<AssistedCamera>().checkbox = assisted;
		GameObject viewMode = Button(tools, "ViewMode", "NormalState", -50, 0);
		viewMode.AddComponent<CycleObjectViewMode>().icon = viewMode.GetComponent<UISprite>();
		GameObject isolate = Button(tools, "Isolate", "Isolate", 0, 0);
		IsolateModeControl isolateControl = isolate.AddComponent<IsolateModeControl>();
		isolateControl.atlas = atlas;
		isolateControl.panel = toolsUIPanel;
		isolateControl.label = Label(isolate, "Label", "");
		isolateControl.sprite = Obj("State", isolate).AddComponent<UISlicedSprite>();
		Button(tools, "Region", "Region", 50, 0).AddComponent<RegionModeControl>();
		GameObject regionIncrease = Button(tools, "RegionIncrease", "RegionIncrease", 100, 0);
		regionIncrease.AddComponent<RegionIncrease>().RegionIncreaseButton = regionIncrease;
		GameObject regionDecrease = Button(tools, "RegionDecrease", "RegionDecrease", 150, 0);
		regionDecrease.AddComponent<RegionDecrease>().RegionDecreaseButton = regionDecrease;
		GameObject regionSlider = Obj("RegionSlider", tools, 250, 0);
		Sprite(regionSlider, "Slider");
		UISlider regionSliderValue = regionSlider.AddComponent<UISlider>();
		// The region slider starts at its value of 1.
		regionSliderValue.sliderValue = 1;
		regionSlider.AddComponent<RegionSlider>().slider = regionSliderValue;
		Button(tools, "Exit", "Exit", 450, 0).AddComponent<ExitApp>().exitDialog = exitDialog;
		Button(tools, "Help", "Help", 400, 0).AddComponent<Tooltip>();
		X x = Button(tools, "X", "Button", -450, 40, "X").AddComponent<X>();
		// On a NewSystemLoaded message, X's testGroup1 is filled with the active object named
		// Skull, if it is still null; x != null also fails once X has been destroyed, since a
		// destroyed Unity object compares equal to null.
		Messenger.AddListener("NewSystemLoaded", () => { if (x != null && x.testGroup1 == null) x.testGroup1 = GameObject.Find("Skull"); });
		Button(tools, "load", "Button", -350, 40, "Muscular").AddComponent<load>();
		Button(tools, "load1", "Button", -250, 40, "Skeletal").AddComponent<load1>();
		Button(tools, "load2", "Button", -150, 40, "Transparent").AddComponent<load2>();
		GameObject tooltip = Obj("Tooltip", anchor, 300, -300);
		tooltip.AddComponent<UITooltip>().text = Label(tooltip, "Label", "");

		GameObject zoomHelp = Button(anchor, "ZoomHelp", "ZoomHelp", 0, -250, "Zoom with the + and - tools");
		zoomHelp.AddComponent<ZoomHelp>();
		GameObject regionNote = Obj("RegionNote", anchor, 0, -200, false);
		Label(regionNote, "Text", "Region mode shows the parts around the selection.");
		// The close button holds the note it hides, and RegionNoteControl holds the same note.
		Button(regionNote, "Close", "Close", 200, 0).AddComponent<RegionNoteCloseButtonControl>().RegionControlNoteGO = regionNote;
		Obj("RegionNoteControl", anchor).AddComponent<RegionNoteControl>().RegionNote = regionNote;

		// Side panel: its buttons and the Hierarchy, Data, Help and About tabs.
		GameObject sidepanel = Obj("Sidepanel", anchor, 300, 0);
		sidepanel.AddComponent<Animation>();
		GameObject hierarchyTab = Obj("HierarchyTab", sidepanel);
		hierarchyTab.AddComponent<HierarchyTabControl>();
		GameObject hierarchyPanel = Obj("Panel", hierarchyTab, 0, 250);
		// Panel adds UIPanel, UIDraggablePanel and AdjustClipping to the hierarchy panel, so the
		// clipping's GetComponent below finds the draggable panel.
		AdjustClipping clipping = Panel<AdjustClipping>(hierarchyPanel);
		clipping.width_clip = 300;
		clipping.height_clip_correction = 200;
		hierarchyPanel.AddComponent<HierarchyPanelRefresh>();
		hierarchyPanel.AddComponent<DragPanelScrollFix>();
		GameObject elementsGrid = Obj("ElementsGrid", hierarchyPanel);
		UIGrid hierarchyGrid = elementsGrid.AddComponent<UIGrid>();
		hierarchyTab.AddComponent<RefreshGrid>().grid = hierarchyGrid;
		// HControl gets the grid, its panel and all four element templates plus the search
		// template from the prefab holder.
		HControl hControl = Obj("HierarchyControl", sidepanel).AddComponent<HControl>();
		hControl.grid = elementsGrid;
		hControl.hierarchyGrid = hierarchyGrid;
		hControl.draggablePanel = clipping.GetComponent<UIDraggablePanel>();
		hControl.GroupElement = groupElement;
		hControl.ObjectElement = objectElement;
		hControl.SearchElement = searchElement;
		hControl.GroupElement_Desktop = groupElementDesktop;
		hControl.ObjectElement_Desktop = objectElementDesktop;

		GameObject dataTab = Obj("DataTab", sidepanel, 0, 0, false);
		GameObject dataTabPanel = Obj("Panel", dataTab, 0, 250);
		UIDraggablePanel dataTabDrag = Panel<UIDraggablePanel>(dataTabPanel);
		GameObject dataTabTable = Obj("Table", dataTabPanel);
		DataTabControl dataTabControl = dataTab.AddComponent<DataTabControl>();
		dataTabControl.dataLabel = Label(dataTabTable, "Data", "");
		dataTabControl.table = dataTabTable.AddComponent<UITable>();
		dataTabControl.Table = dataTabTable;
		dataTabControl.dataPanel = dataTabDrag;
		dataTabControl.dataPath = "Data";
		GameObject helpTab = Obj("HelpTab", sidepanel, 0, 0, false);
		helpTab.AddComponent<HelpTabControl>();
		Label(helpTab, "Text", "Tap a part to select it, double-tap to focus on it.", 0, 200);
		GameObject aboutTab = Obj("AboutTab", sidepanel, 0, 0, false);
		aboutTab.AddComponent<AboutTabControl>();
		Label(aboutTab, "Text", "A 3D viewer of the systems of the human body.", 0, 200);
		GameObject sidepanelButtons = Obj("SidepanelButtons", anchor, 480, 100);
		SidepanelButtonsControl sidepanelControl = sidepanelButtons.AddComponent<SidepanelButtonsControl>();
		sidepanelControl.defaultColor = Color.white;
		sidepanelControl.Sidepanel = sidepanel;
		string[] sideTabs = { "Hierarchy", "Data", "Help", "About" };
		for (int i = 0; i < sideTabs.Length; i++)
			sidepanelControl.sidepanelButtonList.Add(Button(sidepanelButtons, (i + 1) + "$" + sideTabs[i], sideTabs[i], 0, -40 * i));
		sidepanelControl.sidepanelTabList.AddRange(new[] { hierarchyTab, dataTab, helpTab, aboutTab });

		// Tab panel: tab buttons and the panels, in the order of TabButtonsControl.tab.
		GameObject tabPanel = Obj("TabPanel", anchor, -800, 0);
		GameObject tabButtons = Obj("TabButtons", anchor, -490, 100);
		tabButtons.AddComponent<Animation>();
		GameObject panel = Obj("Panel", tabPanel);
		panel.AddComponent<Animation>();
		string[] tabs = { "Hierarchy", "Data", "Settings", "Help", "About" };
		TabButtonsControl tabControl = tabPanel.AddComponent<TabButtonsControl>();
		tabControl.TabButton = tabs.Select((t, i) => Button(tabButtons, (i + 1) + "$" + t, t, 0, -40 * i)).ToArray();
		tabControl.TabPanels = tabs.Select(t => Obj(t, panel)).ToArray();
		tabControl.Panel = panel;
		tabControl.TabButtons = tabButtons;
		GameObject swipeArea = Obj("SwipeArea", anchor, 412, 0);
		// A 200 by 768 collider at x 412 covers the full height of a 768-pixel screen on the right
		// side.
		swipeArea.AddComponent<BoxCollider>().size = new Vector3(200, 768, 1);
		swipeArea.AddComponent<PanelToggle>();

		GameObject hierarchy = tabControl.TabPanels[0];
		GameObject mainTable = Obj("MainTable", hierarchy, 100, 250);
		UITable mainTableTable = mainTable.AddComponent<UITable>();
		GameObject search = Obj("Search", mainTable);
		// The search control sits on the input's object and builds results from the desktop
		// templates, while SystemsControl below uses the plain group template.
		SearchControl searchControl = Input(search, "Input", 0, 0, "Type here...").gameObject.AddComponent<SearchControl>();
		GameObject searchExit = Button(search, "Exit", "ExitSearch", 120, 0);
		searchExit.AddComponent<SearchExit>();
		searchControl.searchExitButton = searchExit;
		searchControl.mainTable = mainTableTable;
		searchControl.resultsGrid = Obj("ResultsGrid", mainTable).AddComponent<UIGrid>();
		searchControl.objectPrefab = objectElementDesktop;
		searchControl.groupPrefab = groupElementDesktop;
		searchControl.searchDummyObjectControl = searchDummy;
		SystemsControl systemsControl = hierarchy.AddComponent<SystemsControl>();
		systemsControl.groupPrefab = groupElement;
		systemsControl.mainTable = mainTableTable;
		systemsControl.availableSystemsGrid = Obj("AvailableSystemsGrid", mainTable).AddComponent<UIGrid>();

		GameObject data = tabControl.TabPanels[1];
		GameObject dataPanel = Obj("DataPanel", data, 0, 250);
		// Panel returns the UIDraggablePanel on DataPanel, which DataControl uses to scroll its
		// label.
		UIDraggablePanel dataDrag = Panel<UIDraggablePanel>(dataPanel);
		GameObject dataTable = Obj("DataTable", dataPanel);
		UITable dataTableTable = dataTable.AddComponent<UITable>();
		DataControl dataControl = data.AddComponent<DataControl>();
		dataControl.data = Label(dataTable, "DataLabel", "");
		dataControl.dataPanel = dataDrag;
		dataControl.dataPath = "Data";
		UILabel viewsLabel = Label(dataTable, "ViewsLabel", "Predefined Views");
		UITable viewsTable = Obj("ViewsTable", dataTable).AddComponent<UITable>();
		// The views control, its refresher and TableRefresh all work on the same two tables:
		// DataTable and the ViewsTable inside it.
		DataViewsMasterControl viewsControl = data.AddComponent<DataViewsMasterControl>();
		viewsControl.dataTable = dataTableTable;
		viewsControl.dataViewsTable = viewsTable;
		viewsControl.dataViewLabel = viewsLabel;
		viewsControl.dataView = dataViews;
		viewsControl.resetButton = exitViews;
		DataViewsTableRefresh viewsRefresh = data.AddComponent<DataViewsTableRefresh>();
		viewsRefresh.dataViewsTable = viewsTable;
		viewsRefresh.dataTable = dataTableTable;
		TableRefresh tableRefresh = data.AddComponent<TableRefresh>();
		tableRefresh.tbl = viewsTable;
		tableRefresh.mainTbl = dataTableTable;

		GameObject settings = tabControl.TabPanels[2];
		UICheckbox assistedToggle = Checkbox(settings, "AssistedZoom", 0, 200, "Assisted zoom", false);
		AssistedCameraToggle assistedCameraToggle = assistedToggle.gameObject.AddComponent<AssistedCameraToggle>();
		assistedCameraToggle.Orbit = orbit;
		assistedCameraToggle.checkbox = assistedToggle;
		GameObject fullscreen = Button(settings, "Fullscreen", "Fullscreen", 0, 160, "Fullscreen");
		fullscreen.AddComponent<FullscreenToggle>();
		Checkbox(settings, "ShowOnStart", 0, 120, "Show controls on start", true).gameObject.AddComponent<ShowOnStart>();
		Button(settings, "ResetClip", "Button", 0, 80, "Reset clipping").AddComponent<ResetClip>();
		// AdjustMouseScroll on the settings panel receives the Data tab's DataPanel object.
		settings.AddComponent<AdjustMouseScroll>().draggablePanel = dataPanel;

		GameObject help = tabControl.TabPanels[3];
		GameObject controls = Obj("Controls", help, 0, 150);
		Sprite(controls, "touch_icons");
		controlIcons icons = controls.AddComponent<controlIcons>();
		icons.groupHelpLabel = Label(controls, "Group", "Touch Controls", 0, 80);
		// These labels hold newlines, which the player's look prints as \n.
		icons.selectObjectLabel = Label(controls, "Select", "Tap\nSelect Object", 0, 40);
		icons.selectAndZoomObjectLabel = Label(controls, "SelectAndZoom", "Double Tap\nSelect and zoom in on object", 0, 0);
		icons.rotateObjectLabel = Label(controls, "Rotate", "Drag\nRotate around selected object", 0, -40);
		icons.panObjectLabel = Label(controls, "Pan", "Two Finger Drag\nPan", 0, -80);
		icons.zoomObjectLabel = Label(controls, "Zoom", "Pinch\nZoom in/out", 0, -120);

		GameObject about = tabControl.TabPanels[4];
		Button(about, "Rate", "Rate", -60, 200).AddComponent<RateApp>();
		Button(about, "Facebook", "Facebook", 0, 200).AddComponent<FollowFacebook>();
		Button(about, "Twitter", "Twitter", 60, 200).AddComponent<FollowTwitter>();
		Button(about, "Youtube", "Youtube", 120, 200).AddComponent<FollowYoutube>();
		Button(about, "Brivirel", "Brivirel", -60, 160).AddComponent<FollowBrivirel>();
		Button(about, "iOSBanner", "iOSBanner", 60, 160).AddComponent<iOSFreeBanner>();
		UIInput feedback = Input(about, "Feedback", 0, 100, "");
		feedback.label.text = "Type here...";
		Button(about, "Send", "Button", 0, 60, "Send").AddComponent<SendFeedback>().inputText = feedback.label;

		// A camera whose viewport follows two markers on the UI.
		GameObject viewportCamera = Obj("Viewport Camera", null, 0, 50000);
		viewportCamera.AddComponent<Camera>().orthographic = true;
		UIViewport viewport = viewportCamera.AddComponent<UIViewport>();
		viewport.sourceCamera = uiCamera;
		// The markers at (-412, 284) and (-212, 84) under the anchor bound a 200 by 200 pixel
		// square as seen by the UI camera.
		viewport.topLeft = Obj("ViewportTopLeft", anchor, -412, 284).transform;
		viewport.bottomRight = Obj("ViewportBottomRight", anchor, -212, 84).transform;

		// The game's controllers.
		GameObject game = Obj("Game");
		OLoad loader = game.AddComponent<OLoad>();
		loader.goProDialog = goPro;
		loader.systemsCountLoadWarning = warning;
		OSelection selection = game.AddComponent<OSelection>();
		// A click counts as single within 0.3 seconds, and the selection moves the same target the
		// orbit camera follows.
		selection.sglClickDuration = 0.3f;
		selection.cameraTarget = target;
		game.AddComponent<OMarker>();
		game.AddComponent<OReset>();
		game.AddComponent<OHover>();
		// The region radius starts at 2 and changes in steps of 0.5 between 0.5 and 6.
		RadiusControl radius = game.AddComponent<RadiusControl>();
		radius.increment = 0.5f;
		radius.radiusMax = 6;
		radius.radiusMin = 0.5f;
		radius.radiusStart = 2;
		game.AddComponent<HierarchyControl>();
		game.AddComponent<GameController>();
	}

	static void BuildMenu()
	{
		Camera uiCamera;
		GameObject anchor = UI(out uiCamera);
		// Each panel sits under its own animated holder, the holders placed further down the
		// screen, with the message box off to the left at x -600.
		GameObject mainHolder = Obj("MainPanelHolder", anchor);
		mainHolder.AddComponent<Animation>();
		GameObject mainPanel = Obj("MainPanel", mainHolder);
		GameObject optionsHolder = Obj("OptionsHolder", anchor, 0, -200);
		optionsHolder.AddComponent<Animation>();
		GameObject optionsPanel = Obj("OptionsPanel", optionsHolder);
		GameObject scoresHolder = Obj("ScoresHolder", anchor, 0, -300);
		scoresHolder.AddComponent<Animation>();
		GameObject scoresPanel = Obj("ScoresPanel", scoresHolder);
		Label(scoresPanel, "Text", "No scores yet");
		GameObject helpHolder = Obj("HelpHolder", anchor, 0, -340);
		helpHolder.AddComponent<Animation>();
		GameObject helpPanel = Obj("HelpPanel", helpHolder);
		Label(helpPanel, "Text", "Choose the options and your name");

		GameObject message = Obj("Message", anchor, -600, 300);
		MessageControl messageControl = message.AddComponent<MessageControl>();
		messageControl.Message = Label(message, "Text", "");
		GameObject messageButton = Button(message, "OK", "Button", 0, -30, "OK");

		GameObject menu = Obj("Menu", anchor);
		// PlayerControl's Awake saves a default name when none is stored, so the name input has a
		// saved name to change.
		menu.AddComponent<PlayerControl>();
		menu.AddComponent<GameController>();
		UIInput nameInput = Input(mainPanel, "NameInput", 0, 200, "");
		menu.AddComponent<InputControl>().InputField = nameInput.gameObject;
		GUIControl gui = menu.AddComponent<GUIControl>();
		gui.MainPanel = mainPanel;
		gui.StartButton = Button(mainPanel, "Start", "Button", 0, 150, "Start");
		gui.OptionsButton = Button(mainPanel, "Options", "Button", 0, 110, "Options");
		gui.ScoresButton = Button(mainPanel, "Scores", "Button", 0, 70, "Scores");
		gui.HelpButton = Button(mainPanel, "Help", "Button", 0, 30, "Help");
		gui.OptionsPanel = optionsPanel;
		// Difficulty starts as Normal and Graphics as Good, placed 40 pixels apart above the
		// Sounds checkbox.
		gui.DifficultyPopUpList = Popup(optionsPanel, "Difficulty", 40, "Normal");
		gui.GraphicsPopUpList = Popup(optionsPanel, "Graphics", 0, "Good");
		gui.SoundsCheckbox = Checkbox(optionsPanel, "Sounds", 0, -40, "Sounds", true).gameObject;
		gui.OptionsBackButton = Button(optionsPanel, "Back", "Button", 0, -80, "Back");
		gui.ScoresPanel = scoresPanel;
		gui.ScoresBackButton = Button(scoresPanel, "Back", "Button", 0, -40, "Back");
		gui.HelpPanel = helpPanel;
		gui.HelpBackButton = Button(helpPanel, "Back", "Button", 0, -40, "Back");
		gui.InputControl = nameInput.gameObject;
		gui.InfoMessageButton = messageButton;
		gui.InfoMessageControl = messageControl;
	}

	static GameObject Popup(GameObject parent, string name, float y, string selection)
	{
		// The popup is a button named and captioned by name; its starting selection is set here,
		// and the player's choose command changes it later.
		GameObject go = Button(parent, name, "Popup", 0, y, name);
		UIPopupList popup = go.AddComponent<UIPopupList>();
		popup.selection = selection;
		return go;
	}
}
