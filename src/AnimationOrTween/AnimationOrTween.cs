/*
 * Enums that NGUI animation and tween components use for playback direction, for whether to enable
 * an object before playing or disable it after finishing, and for which UI event starts playback.
 * DisableCondition reuses Direction's numbers, -1 for reverse and 1 for forward, so the two line
 * up when cast. Trigger members are numbered from 0 in declaration order, and Unity stores enum
 * fields by number, so inserting or reordering members changes what saved settings select.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Different ways of playing an animation -- forward, reverse, or toggle.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are negatives of each other, so negating one yields the other.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Animation is by default disabled when played in reverse. This allows it to get enabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// As 0, DoNothing is the default value of any field of this type.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// Animation is by default disabled when played in reverse. You can change that behaviour here.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The animation will always be disabled when it's finished playing in reverse.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Animation will never be disabled.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// The animation will always be disabled when it's finished playing in its default direction.
		/// </summary>

		DisableAfterForward = 1,
	}

	/// <summary>
	/// Some events cannot be determined from the inspector, so they should be set via script.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Activate triggered when the mouse click event occurs.
		/// </summary>

		OnClick,

		/// <summary>
		/// Triggered when the collider's visibility state changes.
		/// </summary>

		OnHover,

		/// <summary>
		/// Triggered on mouse down / mouse up events.
		/// </summary>

		OnPress,

		/// <summary>
		/// Triggered on mouse hover enter event.
		/// </summary>

		OnHoverTrue,

		/// <summary>
		/// Triggered on mouse hover leave event.
		/// </summary>

		OnHoverFalse,

		/// <summary>
		/// Triggered on mouse down event.
		/// </summary>

		OnPressTrue,

		/// <summary>
		/// Triggered on mouse up event.
		/// </summary>

		OnPressFalse,

		/// <summary>
		/// Triggered when the UIButton gets activated.
		/// </summary>

		OnActivate,

		/// <summary>
		/// Triggered when the UIButton gets activated.
		/// </summary>

		OnActivateTrue,

		/// <summary>
		/// Triggered when the UIButton gets deactivated.
		/// </summary>

		OnActivateFalse,

		/// <summary>
		/// Triggered on double-click events.
		/// </summary>

		OnDoubleClick,

		/// <summary>
		/// Prompted on OnClick events if the UIPopupList's highlightedItem property has changed.
		/// </summary>

		OnSelect,

		/// <summary>
		/// Prompted on OnSelect events when the highlighted state is used.
		/// </summary>

		OnSelectTrue,

		/// <summary>
		/// Prompted on OnSelect events when the highlighted state is not used.
		/// </summary>

		OnSelectFalse,
	}
}
