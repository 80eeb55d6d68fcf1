using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;

namespace ViewWave.Properties {
	/// <summary>
	/// User settings kept in user.config. Every property needs [UserScopedSetting]: without a scope
	/// Mono throws when it is read. The name strings must equal the property names, because the
	/// MainForm data bindings and SettingChanging handler use them.
	/// </summary>
	internal sealed partial class Settings : ApplicationSettingsBase {

		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default => defaultInstance;

		// No default, so it starts null; the callers check for null.
		[UserScopedSetting]
		public StringCollection RecentFiles { get => (StringCollection)this["RecentFiles"]; set => this["RecentFiles"] = value; }

		[UserScopedSetting, DefaultSettingValue("")]
		public string DataPath { get => (string)this["DataPath"]; set => this["DataPath"] = value; }

		[UserScopedSetting, DefaultSettingValue("")]
		public string SavePath { get => (string)this["SavePath"]; set => this["SavePath"] = value; }

		[UserScopedSetting, DefaultSettingValue("")]
		public string ExportPath { get => (string)this["ExportPath"]; set => this["ExportPath"] = value; }

		[UserScopedSetting, DefaultSettingValue("")]
		public string ExtraPath { get => (string)this["ExtraPath"]; set => this["ExtraPath"] = value; }

		[UserScopedSetting, DefaultSettingValue("")]
		public string SettingPath { get => (string)this["SettingPath"]; set => this["SettingPath"] = value; }

		[UserScopedSetting, DefaultSettingValue("True")]
		public bool ShowsToolbar { get => (bool)this["ShowsToolbar"]; set => this["ShowsToolbar"] = value; }

		[UserScopedSetting, DefaultSettingValue("True")]
		public bool ShowsStatusbar { get => (bool)this["ShowsStatusbar"]; set => this["ShowsStatusbar"] = value; }

		// The item that shows the menu bar again sits inside the menu bar, so this must start True.
		[UserScopedSetting, DefaultSettingValue("True")]
		public bool ShowsMenubar { get => (bool)this["ShowsMenubar"]; set => this["ShowsMenubar"] = value; }

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool IsUpgraded { get => (bool)this["IsUpgraded"]; set => this["IsUpgraded"] = value; }

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool IsImported { get => (bool)this["IsImported"]; set => this["IsImported"] = value; }

		[UserScopedSetting, DefaultSettingValue("0, 0")]
		public Point MenubarLocation { get => (Point)this["MenubarLocation"]; set => this["MenubarLocation"] = value; }

		[UserScopedSetting, DefaultSettingValue("0, 0")]
		public Point WindowLocation { get => (Point)this["WindowLocation"]; set => this["WindowLocation"] = value; }

		// Holds the form's ClientSize, so it must not default to zero.
		[UserScopedSetting, DefaultSettingValue("800, 600")]
		public Size WindowSize { get => (Size)this["WindowSize"]; set => this["WindowSize"] = value; }
	}
}
