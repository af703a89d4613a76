/*
 * Wraps an existing property descriptor; the base constructor copies its settings and a field
 * keeps the original.
 */
using System.ComponentModel;

namespace MonCtrlLib
{
	public partial class LocalizedPropertyDescriptor
	{
		private readonly PropertyDescriptor basePropertyDescriptor;

		public LocalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor)
			: base(basePropertyDescriptor)
		{
			this.basePropertyDescriptor = basePropertyDescriptor;
		}
	}
}
