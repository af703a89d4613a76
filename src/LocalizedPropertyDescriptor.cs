/*
 * Wraps another PropertyDescriptor and passes its component type, name, property type, read-only
 * state, and the value get, set, reset and serialize calls straight to it. It replaces only the
 * display name and the description with text looked up through MonitorControl.GetLangString.
 */
using System;

namespace MonCtrlLib
{
	using System.ComponentModel;

	public partial class LocalizedPropertyDescriptor : PropertyDescriptor {
		public override Type ComponentType {
			get {
				return basePropertyDescriptor.ComponentType;
			}
		}
		public override String Description {
			get {
				// The wrapped descriptor's display name is the lookup key. Only the two category
				// keys below get a description; any other property gets an empty string.
				String mainCategory = basePropertyDescriptor.DisplayName;

				if (mainCategory == "mainCategory_DownsamplingSettings") {
					return MonitorControl.GetLangString("mainCategory_DownsamplingSettings_desc");
				} else if (mainCategory == "mainCategory_WindowSettings") {
					return MonitorControl.GetLangString("mainCategory_WindowSettings_desc");
				}
				return "";
			}
		}
		public override String DisplayName {
			get {
				// The wrapped display name is used as the language key, so the grid shows whatever
				// GetLangString returns for that key.
				return MonitorControl.GetLangString(basePropertyDescriptor.DisplayName);
			}
		}
		public override Boolean IsReadOnly {
			get {
				return basePropertyDescriptor.IsReadOnly;
			}
		}
		public override String Name {
			get {
				return basePropertyDescriptor.Name;
			}
		}
		public override Type PropertyType {
			get {
				return basePropertyDescriptor.PropertyType;
			}
		}
		public override Boolean CanResetValue(Object component) {
			return basePropertyDescriptor.CanResetValue(component);
		}
		public override Object GetValue(Object component) {
			return basePropertyDescriptor.GetValue(component);
		}
		public override void ResetValue(Object component) {
			basePropertyDescriptor.ResetValue(component);
		}
		public override void SetValue(Object component, Object value) {
			basePropertyDescriptor.SetValue(component, value);
		}
		public override Boolean ShouldSerializeValue(Object component) {
			return basePropertyDescriptor.ShouldSerializeValue(component);
		}
	} // end public class LocalizedPropertyDescriptor
} // end namespace MonCtrlLib
