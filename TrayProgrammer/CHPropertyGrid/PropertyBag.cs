/*
 * Lets a PropertyGrid show properties that exist only as PropertySpec entries, not as real members
 * of a class. The grid asks the bag for its properties through ICustomTypeDescriptor.
 * GetProperties builds one PropertySpecDescriptor per spec and turns its category, description,
 * converter and extra attributes into attributes. Reads and writes on a descriptor call back into
 * the bag, which raises GetValue or SetValue so that its owner supplies and stores the real
 * values. Specs are read afresh on every GetProperties call, so they must be in Properties before
 * the grid queries the bag.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace CHPropertyGrid
{
	/// <summary>
	/// One property shown in a PropertyGrid through a PropertyBag.
	/// </summary>
	public class PropertySpec
	{
		private string m_Name;
		/// <summary>
		/// Resolved with Type.GetType each time PropertyType is read, so it must be a name that
		/// method can find, such as "System.Int32". Types outside mscorlib need an
		/// assembly-qualified name.
		/// </summary>
		private string m_TypeName;
		private string m_Category;
		private string m_Description;
		/// <summary>
		/// Seeds the event args in OnGetValue, so this is what the grid shows when no GetValue
		/// handler replaces it.
		/// </summary>
		private object m_DefaultValue;
		private string m_EditorTypeName;
		private Type m_ConverterType;
		private Attribute[] m_Attributes;

		/// <summary>
		/// Leaves the description, default, editor and converter null, so GetProperties gives this
		/// spec only a CategoryAttribute.
		/// </summary>
		public PropertySpec(string name, string type, string category)
			: this(name, type, category, null, null, null, null)
		{
		}

		public PropertySpec(string name, string type, string category, string description,
			object defaultValue, string editor, Type typeConverter)
		{
			m_Name = name;
			m_TypeName = type;
			m_Category = category;
			m_Description = description;
			m_DefaultValue = defaultValue;
			m_EditorTypeName = editor;
			m_ConverterType = typeConverter;
		}

		public string Name { get { return m_Name; } }
		public string TypeName { get { return m_TypeName; } }
		public string Category { get { return m_Category; } }
		public string Description { get { return m_Description; } }
		public object DefaultValue { get { return m_DefaultValue; } }
		public string EditorTypeName { get { return m_EditorTypeName; } }
		public Type ConverterType { get { return m_ConverterType; } }

		/// <summary> Extra attributes, e.g. ReadOnlyAttribute.Yes. </summary>
		public Attribute[] Attributes
		{
			get { return m_Attributes; }
			set { m_Attributes = value; }
		}
	}

	public class PropertySpecEventArgs : EventArgs
	{
		private PropertySpec m_Property;
		private object m_Value;

		public PropertySpecEventArgs(PropertySpec property, object val)
		{
			m_Property = property;
			m_Value = val;
		}

		public PropertySpec Property { get { return m_Property; } }

		/// <summary>
		/// Settable so that a GetValue handler can replace the default. For SetValue it carries the
		/// value the grid is writing.
		/// </summary>
		public object Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}
	}

	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);

	/// <summary>
	/// An object whose properties are the PropertySpecs in Properties; the grid reads and writes
	/// their values through the GetValue and SetValue events.
	/// </summary>
	public class PropertyBag : ICustomTypeDescriptor
	{
		/// <summary>
		/// Holds PropertySpec items. GetProperties casts each item in its foreach, so any other
		/// item type throws InvalidCastException there.
		/// </summary>
		private ArrayList m_Properties = new ArrayList();

		public event PropertySpecEventHandler GetValue;
		public event PropertySpecEventHandler SetValue;

		public ArrayList Properties { get { return m_Properties; } }

		internal object OnGetValue(PropertySpec spec)
		{
			// Handlers run in order of subscription and each may overwrite Value, so the last
			// writer wins and its value is returned.
			PropertySpecEventArgs e = new PropertySpecEventArgs(spec, spec.DefaultValue);
			if (GetValue != null)
				GetValue(this, e);
			return e.Value;
		}

		internal void OnSetValue(PropertySpec spec, object value)
		{
			// With no handler attached the write is dropped, and the next read returns whatever
			// OnGetValue yields.
			if (SetValue != null)
				SetValue(this, new PropertySpecEventArgs(spec, value));
		}

		/// <summary>
		/// The attributes filter is ignored, so every spec is returned, in list order. A spec's own
		/// Attributes are added after the generated ones.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			ArrayList props = new ArrayList();
			foreach (PropertySpec spec in m_Properties)
			{
				ArrayList attrs = new ArrayList();
				if (spec.Category != null)
					attrs.Add(new CategoryAttribute(spec.Category));
				if (spec.Description != null)
					attrs.Add(new DescriptionAttribute(spec.Description));
				if (spec.ConverterType != null)
					attrs.Add(new TypeConverterAttribute(spec.ConverterType));
				if (spec.Attributes != null)
					attrs.AddRange(spec.Attributes);
				props.Add(new PropertySpecDescriptor(spec, this, (Attribute[])attrs.ToArray(typeof(Attribute))));
			}
			return new PropertyDescriptorCollection((PropertyDescriptor[])props.ToArray(typeof(PropertyDescriptor)));
		}

		public PropertyDescriptorCollection GetProperties() { return GetProperties(new Attribute[0]); }
		public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
		public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
		public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
		public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
		public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
		/// <summary>
		/// Returning null means no property is preselected in the grid.
		/// </summary>
		public PropertyDescriptor GetDefaultProperty() { return null; }
		public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
		public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
		/// <summary>
		/// The bag becomes the component passed to the descriptors, but they ignore that argument
		/// and always use their own m_Bag.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
	}

	/// <summary>
	/// Property descriptor that hands reads and writes of a PropertySpec to its bag.
	/// </summary>
	internal class PropertySpecDescriptor : PropertyDescriptor
	{
		private PropertySpec m_Spec;
		private PropertyBag m_Bag;

		public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag, Attribute[] attrs)
			: base(spec.Name, attrs)
		{
			m_Spec = spec;
			m_Bag = bag;
		}

		public override Type ComponentType { get { return m_Bag.GetType(); } }
		/// <summary>
		/// True only when the attributes include ReadOnlyAttribute.Yes, which can come only from
		/// the spec's Attributes array.
		/// </summary>
		public override bool IsReadOnly { get { return Attributes.Matches(ReadOnlyAttribute.Yes); } }
		public override Type PropertyType { get { return Type.GetType(m_Spec.TypeName); } }
		public override bool CanResetValue(object component) { return false; }
		public override void ResetValue(object component) { }
		/// <summary>
		/// Returning false means the grid never shows a value as changed, and it never offers a
		/// reset.
		/// </summary>
		public override bool ShouldSerializeValue(object component) { return false; }
		public override object GetValue(object component) { return m_Bag.OnGetValue(m_Spec); }
		public override void SetValue(object component, object value) { m_Bag.OnSetValue(m_Spec, value); }
	}
}
