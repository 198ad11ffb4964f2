namespace Evdania.Business.Framework
{
	using System;
	using System.Collections.Generic;
    using Evdania.Extran.Database;

	/// <summary>
	/// Zur Definotion von Erweiterungen zu einem BusinessObject
	/// </summary>
	public abstract class ExtensionObject : BaseEntity, IDisposable, IValidateObject
	{
		private BusinessEntity m_Entity;

		/// <summary>
		/// Wert des m_Entity
		/// </summary>
		public BusinessEntity Entity { get { return m_Entity; } }

		/// <summary>
		/// Registers itself with the entity so the extension moves with it.
		/// </summary>
		public ExtensionObject(BusinessEntity entity)
		{
			m_Entity = entity;
			entity.AddExtension(this);
		}

		public ExtensionObject()
		{
		}

		/// <summary>
		/// Objects made with the parameterless constructor have no entity; Dispose then does
		/// nothing.
		/// </summary>
		public void Dispose()
		{
			if (m_Entity != null)
				m_Entity.Extensions.Remove(this);
		}

		/// <summary>
		/// ID ist immer die ID des Basisobjektes
		/// </summary>
		[DBModel("int"), ResultOutput("int")]
		public override int Id
		{
			get { return m_Entity.Id; }
			// Setting a different Id moves the extension to the entity with that Id; the old one
			// loses it.
			set 
			{
				if (m_Entity.Id != value)
				{
					var oldEntity = m_Entity;
					// If the lookup returns null, the following Add throws after the extension was
					// already removed from the old entity.
					m_Entity = m_Entity.EvdaniaSystem.GetById<BusinessEntity>(value);
                    oldEntity.Extensions.Remove(this);
					m_Entity.Extensions.Add(this);
				}
			}
		}

		/// <summary>
		/// Der Name entspricht genau dem BusinessObject.
		/// </summary>
		public string Name
		{
			get { return m_Entity.Name; }
		}


		/// <summary>
		/// EvdaniaSystemPtr
		/// </summary>
		public EvdaniaSystem EvdaniaSystem
		{
			get { return m_Entity.EvdaniaSystem; }
			// The setter ignores its value; the system always comes from the entity.
			set {}
		}

		public BusinessEntity ValidationEntity { get { return Entity; } }

        public override void ExportToModelDB(DirectDatabase db)
        {
            // Extensions without an entity are not exported.
            if (m_Entity == null)
                return;

            base.ExportToModelDB(db);
        }


    }
}
