/*
 * Lets a PropertyGrid show translated names: an object deriving from GlobalizedTypeDescriptor
 * answers TypeDescriptor's questions itself, passing most of them through to the default
 * reflection answers and replacing only its property list, while LocalizedCategoryAttribute
 * translates category keys through MonitorControl.GetLangString.
 */
using System;
using System.ComponentModel;

namespace MonCtrlLib
{
	/// <summary>
	/// Shows an object's properties in a PropertyGrid under translated names: every property
	/// descriptor is wrapped in a LocalizedPropertyDescriptor.
	/// </summary>
	public class GlobalizedTypeDescriptor : ICustomTypeDescriptor
	{
		/// <summary>
		/// Passing true for noCustomTypeDesc makes TypeDescriptor skip this object's own
		/// ICustomTypeDescriptor members; without it, each call would come back here and recurse.
		/// </summary>
		public AttributeCollection GetAttributes() => TypeDescriptor.GetAttributes(this, true);
		public string GetClassName() => TypeDescriptor.GetClassName(this, true);
		public string GetComponentName() => TypeDescriptor.GetComponentName(this, true);
		public TypeConverter GetConverter() => TypeDescriptor.GetConverter(this, true);
		public EventDescriptor GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);
		public PropertyDescriptor GetDefaultProperty() => TypeDescriptor.GetDefaultProperty(this, true);
		public object GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);
		public EventDescriptorCollection GetEvents() => TypeDescriptor.GetEvents(this, true);
		public EventDescriptorCollection GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);
		/// <summary>
		/// Both overloads end in the filtered one, so the grid gets wrapped descriptors whichever
		/// overload it calls.
		/// </summary>
		public PropertyDescriptorCollection GetProperties() => GetProperties(null);
		public object GetPropertyOwner(PropertyDescriptor pd) => this;

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this, attributes, true))
			{
				properties.Add(new LocalizedPropertyDescriptor(property));
			}

			return properties;
		}
	}

	/// <summary>
	/// A category whose shown text is the translation of its key.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string category) : base(category)
		{
		}

		/// <summary>
		/// CategoryAttribute calls this once, on the first read of Category, and keeps the result;
		/// a null from GetLangString would leave the untranslated key.
		/// </summary>
		protected override string GetLocalizedString(string value) => MonitorControl.GetLangString(value);
	}
}
