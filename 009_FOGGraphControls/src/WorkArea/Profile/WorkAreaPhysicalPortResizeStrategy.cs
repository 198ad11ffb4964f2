/*
 * Works out the physical extent that one profile view port should show for a given unit. It starts
 * from a source extent and applies the profile settings in order of priority. A valid manual
 * extent wins over everything else. Otherwise each axis can be taken from that unit's full extent,
 * X can be rescaled so its width matches WidthInInternalMeters, and an over-height factor can
 * derive the free axis from the other one using the device port's pixel size. The caller must set
 * ViewPorts, FullExtents, a non-empty AreaBoundary and MainProfileUnit before calling
 * GetPhysicalPortWithConstrains; Settings may stay null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.WorkArea.Profile
{
    internal class WorkAreaPhysicalPortResizeStrategy
    {
        public IProfileWorkAreaSetting Settings { get; set; }
        public IViewPort2DList ViewPorts { get; set; }
        public Rectangle AreaBoundary { get; set; }
        /// <summary>
        /// Full extents keyed by unit name; the entry for MainProfileUnit is the reference when a
        /// non-main unit's size is scaled.
        /// </summary>
        public IDictionary<string, IDomain2D> FullExtents { get; set; }
        /// <summary>
        /// Target physical width; only values above zero trigger the X rescaling in
        /// MakeXSizeKeepingRatioWithExternalObjects.
        /// </summary>
        public double WidthInInternalMeters { get; set; }
        public string MainProfileUnit { get; set; }

        /// <summary>
        /// Throws for missing required inputs; it runs before the try block in
        /// GetPhysicalPortWithConstrains, so these exceptions reach the caller instead of falling
        /// back to a full extent.
        /// </summary>
        private void Validate()
        {
            if (ViewPorts == null)
            {
                throw new Exception("ViewPorts is not specified");
            }

            if (FullExtents == null)
            {
                throw new Exception("FullExtents is not specified");
            }

            // The boundary counts as unspecified only when both sides are zero; a rectangle with
            // only one zero side passes.
            if (AreaBoundary.Width == 0d && AreaBoundary.Height == 0d)
            {
                throw new Exception("AreaBoundary is not specified");
            }

            if (string.IsNullOrEmpty(MainProfileUnit))
            {
                throw new Exception("MainProfileUnit is not specified");
            }
        }

        /// <summary>
        /// Returns a new Domain2D built from source, adjusted by the settings; when Settings is
        /// null, that domain is returned with no adjustment.
        /// </summary>
        public IDomain2D GetPhysicalPortWithConstrains(IDomain2D source, string unit)
        {
            Validate();
            try
            {
                IDictionary<string, IDomain2D> fullExtents = FullExtents;
                IDomain2D portFullExtend;
                // portFullExtend stays null when the unit has no full extent, which turns off both
                // full-extent branches below.
                fullExtents.TryGetValue(unit, out portFullExtend);

                var phisycalDomain = new Domain2D(source);

                if (Settings == null)
                {
                    return phisycalDomain;
                }

                // A manual extent overrides full-extent zoom and the over-height factor; only the
                // X size can still change, through the width ratio.
                if (IsValidManualExtentSpecified())
                {
                    phisycalDomain.MinX = Settings.ManualExtentMinX.Value;
                    phisycalDomain.SizeX = Settings.ManualExtentMaxX.Value - Settings.ManualExtentMinX.Value;
                    phisycalDomain.MinY = Settings.ManualExtentMinY.Value;
                    phisycalDomain.SizeY = Settings.ManualExtentMaxY.Value - Settings.ManualExtentMinY.Value;
                    if (WidthInInternalMeters > 0)
                    {
                        MakeXSizeKeepingRatioWithExternalObjects(phisycalDomain);
                    }

                    return phisycalDomain;
                }                

                // Each axis is pinned to the unit's full extent only when its flag is set and that
                // extent exists.
                var isDrawByFullExtentX = Settings.IsZoomFullExtentByX.Value && portFullExtend != null;
                var isDrawByFullExtentY = Settings.IsZoomFullExtentByY.Value && portFullExtend != null;

                if (isDrawByFullExtentX)
                {
                    phisycalDomain.MinX = portFullExtend.MinX;
                    phisycalDomain.SizeX = portFullExtend.SizeX;                    
                }
                if (isDrawByFullExtentY)
                {
                    phisycalDomain.MinY = portFullExtend.MinY;
                    phisycalDomain.SizeY = portFullExtend.SizeY;
                }

                // The width ratio is applied only when X was not pinned to the full extent, so a
                // pinned X keeps its full-extent width.
                if (!isDrawByFullExtentX && WidthInInternalMeters > 0)
                {
                    MakeXSizeKeepingRatioWithExternalObjects(phisycalDomain);
                }
                
                // The over-height step runs only if at least one axis is still free; with both
                // axes pinned, the domain is returned as the full extent.
                if (!isDrawByFullExtentX || !isDrawByFullExtentY)
                {                    
                    if (Settings.IsZoomOverHeightFactor.Value)
                    {
                        GetOverHeightFactorSafe();

                        var devicePort = ViewPorts.GeneralViewPort.DevicePort;
                        ISize2D size;
                        // A zero-sized device port would make the per-pixel ratios divide by zero,
                        // so the current sizes are kept instead.
                        if (devicePort.Width != 0 && devicePort.Height != 0)
                        {
                            // With Y free, height follows from width (this includes the case where
                            // X is pinned); only when Y is pinned and X is free does width follow
                            // from height.
                            if (!isDrawByFullExtentY)
                            {
                                //DRAW BY X
                                size = DeriveHeightFromWidthWithOverHeightFactor(phisycalDomain, unit);
                            }
                            else
                            {
                                //DRAW BY Y
                                size = DeriveWidthFromHeightWithOverHeightFactor(phisycalDomain, unit);
                            }
                        }
                        else
                        {
                            size = new Size2D(phisycalDomain.SizeX, phisycalDomain.SizeY);
                        }
                        phisycalDomain.ZoomToSize(size);
                    }
                }
                return phisycalDomain;
            }
            catch (Exception)
            {
                // The fallback uses the indexer, so it returns a result only when FullExtents
                // holds the unit.
                return FullExtents[unit];
            }
        }
       
        /// <summary>
        /// Physical units per pixel along X, times the device height, divided by the factor.
        /// Example: SizeX 1000 over a 500 px width gives 2 per pixel; a 300 px height gives 600,
        /// and a factor of 10 gives a height of 60. For a unit other than the main one, the height
        /// is scaled by that unit's full-extent height over the main unit's. With 20 and 40, it
        /// becomes 30. Without both extents, the size is left unchanged.
        /// </summary>
        private ISize2D DeriveHeightFromWidthWithOverHeightFactor(IDomain2D physicalDomain, string unit)
        {
            IDictionary<string, IDomain2D> fullExtents = FullExtents;
            IDomain2D portFullExtent;
            fullExtents.TryGetValue(unit, out portFullExtent);

            System.Drawing.Rectangle deviceBounds = ViewPorts.GeneralViewPort.DevicePort;

            double overHeightFactor = GetOverHeightFactorSafe();
            double physicalPerDevice = physicalDomain.SizeX / deviceBounds.Width;
            double valueIsZoomOverHeightFactorValue = deviceBounds.Height * physicalPerDevice / overHeightFactor;

            if (unit == MainProfileUnit)
            {
                return new Size2D(physicalDomain.SizeX, valueIsZoomOverHeightFactorValue);
            }

            if (fullExtents.ContainsKey(MainProfileUnit) && portFullExtent != null)
            {
                IDomain2D mainProfileFullExtend = fullExtents[MainProfileUnit];
                double height = (valueIsZoomOverHeightFactorValue * portFullExtent.SizeY) / mainProfileFullExtend.SizeY;
                return new Size2D(physicalDomain.SizeX, height);
            }

            return new Size2D(physicalDomain.SizeX, physicalDomain.SizeY);
        }

        /// <summary>
        /// Inverse of DeriveHeightFromWidthWithOverHeightFactor: units per pixel along Y, times the
        /// device width, multiplied by the factor. Example: SizeY 60 over 300 px gives 0.2; a 500
        /// px width gives 100, and a factor of 10 gives 1000. Non-main units are scaled by the
        /// ratio of full-extent widths.
        /// </summary>
        private ISize2D DeriveWidthFromHeightWithOverHeightFactor(IDomain2D physicalDomain, string unit)
        {
            IDictionary<string, IDomain2D> fullExtents = FullExtents;
            IDomain2D portFullExtent;
            fullExtents.TryGetValue(unit, out portFullExtent);

            System.Drawing.Rectangle deviceBounds = ViewPorts.GeneralViewPort.DevicePort;

            double overHeightFactor = GetOverHeightFactorSafe();
            double physicalPerDevice = physicalDomain.SizeY / deviceBounds.Height;
            double valueIsZoomOverHeightFactorValue = deviceBounds.Width * physicalPerDevice * overHeightFactor;

            if (unit == MainProfileUnit)
            {
                return new Size2D(valueIsZoomOverHeightFactorValue, physicalDomain.SizeY);
            }

            if (fullExtents.ContainsKey(MainProfileUnit) && portFullExtent != null)
            {
                IDomain2D mainProfileFullExtend = fullExtents[MainProfileUnit];
                double width = (valueIsZoomOverHeightFactorValue* portFullExtent.SizeX)/mainProfileFullExtend.SizeX;
                return new Size2D(width, physicalDomain.SizeY);                
            }

            return new Size2D(physicalDomain.SizeX, physicalDomain.SizeY);
        }

        /// <summary>
        /// Requires the enable flag and all four bounds, with max strictly above min on both axes,
        /// so the manual sizes set from them are always positive.
        /// </summary>
        private bool IsValidManualExtentSpecified()
        {
            return Settings.IsManualExtentSetting != null &&
                   Settings.IsManualExtentSetting.Value &&
            Settings.ManualExtentMaxX != null &&
                   Settings.ManualExtentMinX != null &&
                   Settings.ManualExtentMinY != null &&
                   Settings.ManualExtentMaxY != null &&
                   Settings.ManualExtentMaxX.Value > Settings.ManualExtentMinX.Value &&
                   Settings.ManualExtentMaxY.Value > Settings.ManualExtentMinY.Value;
        }

        /// <summary>
        /// Calculates new physical Domain for X based on maintaining maps ratio with external objects like Legend and other work areas.
        /// The result size of the domain depends on the WidthInInternalMeters property value. 
        /// <param name="phisycalDomain">The phisycal domain.</param>
        /// </summary>
        private void MakeXSizeKeepingRatioWithExternalObjects(IDomain2D phisycalDomain)
        {
            // The old SizeX cancels out of these steps. The new SizeX is device width times
            // WidthInInternalMeters divided by AreaBoundary.Width. Example: 500 px, 400 and 800
            // give 2 per pixel, 1600, 4, then 1000 / 4 = 250, which equals 500 × 400 / 800. MinX
            // is left as it was.
            System.Drawing.Rectangle deviceBounds = ViewPorts.GeneralViewPort.DevicePort;
            double physicalInDevice = phisycalDomain.SizeX / deviceBounds.Width;
            double widthInDevice = AreaBoundary.Width * physicalInDevice;
            double physicalWidthInMeters = widthInDevice / WidthInInternalMeters;
            phisycalDomain.SizeX = phisycalDomain.SizeX / physicalWidthInMeters;
        }

        /// <summary>
        /// Falls back from the value to the setting's default and then to 1, so the result is never
        /// zero; the height derivation divides by it.
        /// </summary>
        private double GetOverHeightFactorSafe()
        {
            double overHeightFactor = Settings.ValueZoomOverHeightFactor.Value;
            if (overHeightFactor == 0)
            {
                overHeightFactor = Settings.ValueZoomOverHeightFactor.DefaultValue;
            }
            if (overHeightFactor == 0)
            {
                overHeightFactor = 1;
            }
            return overHeightFactor;
        }
    }
}
