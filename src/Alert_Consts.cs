/*
 * Dialog result and theme options; the iOS, WP8 and MN results share member order, so equal names
 * share integer values, and only MN adds CLOSED at 5.
 */
using UnityEngine;

	
	public enum IOSDialogResult  {
        YES,
        NO,
		RATED,
		REMIND,
		DECLINED
	}

    public enum WP8DialogResult {
        YES,
        NO,
        RATED,
        REMIND,
        DECLINED
    }

    public enum MNDialogResult {
		YES,
		NO,
		RATED,
		REMIND,
		DECLINED,
		CLOSED
	}

    public enum MNAndroidDialogTheme {
		ThemeDeviceDefaultDark,
		ThemeDeviceDefaultLight,
		ThemeHoloDark,
		ThemeHoloLight,
		ThemeTraditional
	}
