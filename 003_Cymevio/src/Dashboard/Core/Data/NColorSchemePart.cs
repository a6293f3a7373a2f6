/*
 * Names every colour slot of a colour scheme, from bars, captions and items through menus, panels,
 * splitters and explorer bars to dock sites. Members take implicit values by position, so
 * inserting or reordering members changes the numbers of all later members for any code that
 * stores or compares them as integers.
 */
using System;
using Cymevio.Common.Object; using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace Cymevio.Dashboard.Core.Data
{
	public enum NColorSchemePart
	{
		/// <summary>
		/// As the first member, BarBackground has value 0 and is the default of an uninitialised
		/// field of this type, not None.
		/// </summary>
		BarBackground,
		BarBackground2,
		BarCaptionBackground,
		BarCaptionBackground2,
		BarCaptionInactiveBackground,
		BarCaptionInactiveBackground2,
		BarCaptionInactiveText,
		BarCaptionText,
		BarDockedBorder,
		BarFloatingBorder,
		BarPopupBackground,
		BarPopupBorder,
		BarStripeColor,
		CustomizeBackground,
		CustomizeBackground2,
		CustomizeText,
		ItemBackground,
		ItemBackground2,
		ItemCheckedBackground,
		ItemCheckedBackground2,
		ItemCheckedBorder,
		ItemCheckedText,
		ItemDesignTimeBorder,
		ItemDisabledBackground,
		ItemDisabledText,
		ItemExpandedBackground,
		ItemExpandedBackground2,
		ItemExpandedBorder,
		ItemExpandedShadow,
		ItemExpandedText,
		ItemHotBackground,
		ItemHotBackground2,
		ItemHotBorder,
		ItemHotText,
		ItemPressedBackground,
		ItemPressedBackground2,
		ItemPressedBorder,
		ItemPressedText,
		ItemSeparator,
		ItemSeparatorShade,
		ItemText,
		MenuBackground,
		MenuBackground2,
		MenuBarBackground,
		MenuBarBackground2,
		MenuBorder,
		MenuSide,
		MenuSide2,
		MenuUnusedBackground,
		MenuUnusedSide,
		MenuUnusedSide2,
		PanelBackground,
		PanelBackground2,
		PanelBorder,
		PanelText,
		SplitterBackground,
		SplitterBackground2,
		SplitterBorder,
		SplitterText,
		ExplorerBarBackground,
		ExplorerBarBackground2,
		Custom,
		/// <summary>
		/// None has value 62, just after Custom at 61, so None is not the zero default.
		/// </summary>
		None,
		/// <summary>
		/// Members placed after None continue the count, so DockSiteBackColor is 63 and
		/// DockSiteBackColor2 is 64.
		/// </summary>
		DockSiteBackColor,
		DockSiteBackColor2
	}
}
