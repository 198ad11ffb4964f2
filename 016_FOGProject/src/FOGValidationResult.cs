using System;
using FOG.Interfaces;

namespace FOG.Project
{
	/// <summary>
	/// Implementation of <see cref="IFogValidationResult"/> interface
	/// </summary>
	public sealed class FOGValidationResult 
		: IFogValidationResult
	{
		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		private FOGValidationResult()
		{
			// Starts with empty strings so that Caption and Message are never null unless a caller
			// passes null.
			this.Message = string.Empty;
			this.Caption = string.Empty;
			this.PropertyName = string.Empty;
			this.ValidationResultType = FogValidationResultTypes.Nothing;
		}

		/// <summary>
		/// Non default constructor
		/// </summary>
		/// <param name="message"><see cref="IFogValidationResult.Message"/></param>
		/// <param name="validated"><see cref="IFogValidationResult.Validated"/></param>
		/// <param name="validationResult"><see cref="IFogValidationResult.ValidationResultType"/></param>
		/// <param name="propertyName"><see cref="IFogValidationResult.PropertyName"/></param>
		/// <param name="value"><see cref="IFogValidationResult.Value"/></param>
		/// <param name="caption"><see cref="IFogValidationResult.Caption"/></param>
		public FOGValidationResult( string message,
									bool validated,
									FogValidationResultTypes validationResult,
									string propertyName,
									object value, string caption)
			: this()
		{
			this.Message = message;
			this.Validated = validated;
			this.ValidationResultType = validationResult;
			this.Caption = caption;

			this.PropertyName = propertyName;
			this.Value = value;

			// This constructor has no object, so the caption comes only from the parameter.
			this.FogObject = null;
		}

		/// <summary>
		/// Non default constructor
		/// </summary>
		/// <param name="message"><see cref="IFogValidationResult.Message"/></param>
		/// <param name="validated"><see cref="IFogValidationResult.Validated"/></param>
		/// <param name="validationResult"><see cref="IFogValidationResult.ValidationResultType"/></param>
		/// <param name="propertyName"><see cref="IFogValidationResult.PropertyName"/></param>
		/// <param name="value"><see cref="IFogValidationResult.Value"/></param>
		/// <param name="fogObject"><see cref="IFogValidationResult.FogObject"/>, also used to create the caption</param>
		public FOGValidationResult(string message, bool validated, FogValidationResultTypes validationResult, string propertyName, object value, IFogObject fogObject)
			: this()
		{
			this.Message = message;
			this.Validated = validated;
			this.ValidationResultType = validationResult;
			this.PropertyName = propertyName;
			this.Value = value;

			// With a null object the caption stays empty.
			if (fogObject != null)
			{
				this.Caption = CreateCaptionFrom(fogObject);
			}
            this.FogObject = fogObject;
		}

		#endregion

		#region Implementation of IFogValidationResult
		/// <summary>
		/// <see cref="IFogValidationResult.Message"/>
		/// </summary>
		public string Message { get; set; }

		/// <summary>
		/// <see cref="IFogValidationResult.Caption"/>
		/// </summary>
		public string Caption { get; set; }

		/// <summary>
		/// <see cref="IFogValidationResult.Validated"/>
		/// </summary>
		public bool Validated { get; set; }

		/// <summary>
		/// <see cref="IFogValidationResult.ValidationResultType"/>
		/// </summary>
		public FogValidationResultTypes ValidationResultType { get; set; }

        /// <summary>
        /// <see cref="IFogValidationResult.FogObject"/>
        /// </summary>
        public IFogObject FogObject { get; set; }

		/// <summary>
		/// <see cref="IFogValidationResult.PropertyName"/>
		/// </summary>
		public string PropertyName { get; set; }

		/// <summary>
		/// <see cref="IFogValidationResult.Value"/>
		/// </summary>
		public object Value { get; set; }

		#endregion

		#region Static helper methods
        /// <summary>
        /// Static helper method determining from <paramref name="validationResult"/>
        /// if it is an valid result
        /// </summary>
        /// <param name="validationResult"><see cref="IFogValidationResult"/> instance</param>
        /// <returns><see langword="true"/> if validation result is valid, <see langword="false"/> otherwise</returns>
        public static bool IsValidResult( IFogValidationResult validationResult )
        {
            // A null result counts as valid, so it is never listed or shown.
            if( validationResult == null || validationResult.Validated == true )
                return true;

            return false;
        }

        /// <summary>
        /// Returns standard caption for given fog object provided as parameter. If
        /// <paramref name="fogObject"/> is <see langword="null"/> then returns <see cref="String.Empty"/>
        /// </summary>
        /// <param name="fogObject"></param>
        public static string CreateCaptionFrom( IFogObject fogObject )
        {
            if (fogObject != null)
            {
                // Needs fogObject.Group to be non-null; gives "title: id".
                return string.Format("{0}: {1}", fogObject.Group.TabTitle, fogObject.ID);
            }

            return String.Empty;
        }
		#endregion
	}
}
