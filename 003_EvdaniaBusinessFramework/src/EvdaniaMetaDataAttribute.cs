/*
 * Attribute carrying editor metadata for a property: resource name, fractional digits, maximum
 * length, and flags for optional, visible, read-only in the editor, calculated, reference and
 * multiple assignment. The constructor sets every value at once, and each property can also be set
 * by name where the attribute is applied.
 */
namespace Evdania.Business.Framework
{
	using System;

	public sealed class EvdaniaMetaDataAttribute: Attribute 
	{
		private string m_RessourceName;
		private int m_FractionalDigits;
		private bool m_Optional;
		private bool m_ReadOnlyEditor;
		private bool m_Visible;
		private bool m_Calculated;
		private bool m_HasReference;
		private int m_MaxLength;
		private bool m_MultipleAssign;

		public string RessourceName
		{
			get { return m_RessourceName; }
			set { m_RessourceName = value; }
		}


		/// <summary>
		/// Positional arguments follow this order, with visible before readOnlyEditor, unlike the
		/// field order.
		/// </summary>
		public EvdaniaMetaDataAttribute(
			string ressourceName
			, int fractionalDigits
			, bool optional
			, bool visible
			, bool readOnlyEditor
			, bool calculated
			, bool hasReference
			, int maxLength
            , bool multipleAssign

			)
		{
			m_RessourceName = ressourceName;
			m_FractionalDigits = fractionalDigits;
			m_Optional = optional;
			m_ReadOnlyEditor = readOnlyEditor;
			m_Visible = visible;
			m_Calculated = calculated;
			m_HasReference = hasReference;
			m_MaxLength = maxLength;
            m_MultipleAssign = multipleAssign;

		}






		public int FractionalDigits
		{
			get { return m_FractionalDigits; }
			set { m_FractionalDigits = value; }
		}


		public bool Optional
		{
			get { return m_Optional; }
			set { m_Optional = value; }
		}

		public bool ReadOnlyEditor
		{
			get { return m_ReadOnlyEditor; }
			set { m_ReadOnlyEditor = value; }
		}

		public bool Visible
		{
			get { return m_Visible; }
			set { m_Visible = value; }
		}

		public bool Calculated
		{
			get { return m_Calculated; }
			set { m_Calculated = value; }
		}
		public bool HasReference
		{
			get { return m_HasReference; }
			set { m_HasReference = value; }
		}
		public int MaxLength
		{
			get { return m_MaxLength; }
			set { m_MaxLength = value; }
		}

        public bool MultipleAssign
        {
            get 
            {
                // A calculated, editor-read-only or hidden property never allows multiple
                // assignment, whatever was set: visible true with calculated true gives false.
                if (m_Calculated || m_ReadOnlyEditor || !m_Visible)
                    return false;
                return m_MultipleAssign; 
            }
            set { m_MultipleAssign = value; }
        }
    }



}
