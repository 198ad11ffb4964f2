namespace FOG.GraphControls.ConstructPrimitive
{
    using System;
    using FOG.GraphControls.CoordinatePrimitive;
    using FOG.Interfaces;

    /// <summary>
    /// Construct Object Class
    /// </summary>
    public abstract class ConstructObject : IConstructObject, INetworkIdentifiable
    {
        #region IDENTIFIABLE Schnittstelle
        /// <summary>
        /// Gets and Sets the Object ID
        /// </summary>
        /// <value>Object ID</value>
        public string ID { get; set; }

        /// <summary>
        /// Gets and Sets Max Envelope
        /// </summary>
        /// <value>Max Envelope</value>
        public IDomain2D MaxEnvelope { get; set; }
        #endregion

        public bool IsLoadError { get; private set; }

        public void MarkLoadError()
        {
            MarkLoadError(true);
        }

        public void MarkLoadError(bool value)
        {
            IsLoadError = value;
        }

        #region IElement-Schnittstelle

        public virtual IDomain2D GetElementExtent()
        {
            return new Domain2D();
        }

        /// <summary>
        /// berechnet die Distanz zwischen einem Punkt p und dem Element orthogonal
        /// </summary>
        /// <param name="point2D">Der Punkt bis zu dem die Distanz gemessen werden soll</param>
        /// <returns></returns>
        public virtual double GetDistance(IPoint2D point2D)
        {
            // The base element is infinitely far away, so it is never selected unless a derived
            // class overrides GetDistance.
            return Double.MaxValue;
        }

        public virtual double GetDistance(IDomain2D domain2D)
        {
            return Double.MaxValue;
        }
        #endregion

        #region Select
        public bool IsSelected { get; set; }

        public virtual bool UnSelect()
        {
            IsSelected = false;
            return true;
        }

        public virtual bool Select()
        {
            IsSelected = true;
            return true;
        }

        public virtual bool Select(IPoint2D point2D)
        {
            // Point selection requires an effectively exact hit, and a miss leaves the current
            // state as it is.
            if (GetDistance(point2D) < 1e-19)
            {
                Select();
                return true;
            }
            return false;
        }

        public virtual bool Select(IDomain2D domain2D)
        {
            // Domain selection replaces the current state: a miss deselects the element.
            if (GetDistance(domain2D) < 1e-06)
            {
                Select();
                return true;
            }
            else
            {
                UnSelect();
                return false;
            }
        }
        #endregion
    }
}
