/*
 * Row id that holds a single string and is compared by that string, so it can serve as a key in
 * hash sets.
 */
using System;
using FOG.Interfaces;

namespace FOG.Project.ExportImport.Core
{
    public class StringUniqueRowId : IFogUniqueRowId
    {
        #region Constructor and properties

        public string Id { get; set; }

        #endregion
        #region IFogUniqueRowId Members

        /// <summary>
        /// Throws on null or on another id type rather than returning false, whereas Equals returns
        /// false in both cases.
        /// </summary>
        public bool IsEqual( IFogUniqueRowId other )
        {
            if( other == null )
            {
                throw new ArgumentNullException( "other" );
            }
            if( !( other is StringUniqueRowId ) )
            {
                throw new Exception( "Incompatible id" );
            }
            return Id == ( (StringUniqueRowId)other ).Id;
        }

        /// <summary>
        /// A null Id hashes like an empty string. Two ids with null Id are equal, but a null Id
        /// does not equal an empty one, since null == "" is false.
        /// </summary>
        public override int GetHashCode()
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            return( Id ?? string.Empty ).GetHashCode();
        }

        public override bool Equals( object obj )
        {
            if( !( obj is StringUniqueRowId ) )
            {
                return false;
            }
            return IsEqual( (IFogUniqueRowId)obj );
        }

        /// <summary>
        /// Used in export error messages; a null Id prints as an empty string.
        /// </summary>
        public override string ToString()
        {
            return Id ?? string.Empty;
        }

        #endregion
    }
}
