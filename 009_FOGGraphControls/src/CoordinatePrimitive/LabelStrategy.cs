/*
 * Generates axis tick marks and labels for a one-dimensional view port, either as plain numbers or
 * as time labels. Both generators clear the mark arrays and choose a labelled step in physical
 * units. They convert that step to pixels to decide how many unlabelled minor marks fit between
 * labels. They then walk from three steps below the visible minimum to three steps above the
 * maximum, adding a labelled mark where visible and minor marks after each. With a drawer,
 * measured label sizes set the mark count; without one, the caller's suggested count is used.
 */
namespace FOG.GraphControls.CoordinatePrimitive
{
	using System;
	using System.Drawing;

	using FOG.Common;
	using FOG.GraphControls.AxisArea;
	using FOG.Interfaces;

	internal sealed class LabelStrategy
	{
        /// <summary>
        /// Each pass rounds mark values to this many decimals so that repeated addition of the step
        /// does not drift. EPSILON_ZERO snaps values that close to zero to exactly zero.
        /// </summary>
        private const int EPSILON_ZERO_EXPONENT = 6;
        private const double EPSILON_ZERO = 0.00001;

		/// <summary>
		/// Values are in seconds. The method returns the mark count it used; with a drawer, that
		/// count is recomputed from the measured label width, or from 1.75 times the label height
		/// on vertical axes.
		/// </summary>
		internal int GenerateTimeMark(ISimpleDrawer simpleDrawer, Font font, IViewPort1D viewPort, ISignedAxisMarkArray signedAxisMarks, IAxisMarkArray axisMarks, int suggestedMarksAmount, bool isVertical, IFogTimeInfoConverter timeConverter, string titleText)
		{
			double signedMarkPhysicalStep;
			try
			{
				signedAxisMarks.Clear();
				axisMarks.Clear();
                if (simpleDrawer != null)
                {
                    // A sample short-date string is measured, and its size sets the spacing
                    // between labels.
                    string time0s = (new DateTime(2008, 10, 30, 0, 0, 0)).ToString("d");
                    Size maximumSize = simpleDrawer.GetStringSize(time0s, font);
                    signedMarkPhysicalStep = isVertical ? Math.Abs(viewPort.ConvertToPhysicalInterval((int)(maximumSize.Height * 1.75))) :
                                                             Math.Abs(viewPort.ConvertToPhysicalInterval(maximumSize.Width));
                    // For example, a physical range of 3600 with a label step of 400 gives
                    // Ceiling(9) = 9 marks.
                    suggestedMarksAmount = (int)Math.Ceiling(Math.Abs(viewPort.PhysicalInterval.SizeX / signedMarkPhysicalStep));
                }
                else
                {
                    signedMarkPhysicalStep = Math.Abs(viewPort.PhysicalInterval.SizeX / suggestedMarksAmount);
                }
				// A zero step would never advance the walk, so no marks are generated.
				if (signedMarkPhysicalStep == 0) 
				{
					return suggestedMarksAmount;
				}

				double signedMarkStep = AdjustTimeStep(signedMarkPhysicalStep);
				int signedMarkStepReal = Math.Abs(viewPort.ConvertToDeviceInterval(signedMarkStep));
				int unsignedMarkCount = GetUnsignedMarksCount(signedMarkStepReal);
				// When no minor marks fit, this division by zero gives infinity, but
				// AddUnsignedMarks then loops zero times.
				double unsignedMarkStep = signedMarkStep/unsignedMarkCount;

				// Both ends are pushed three steps beyond the visible range before rounding with
				// the step, so the walk begins and ends outside the view.
				double xMinLabel = FormatingString.RoundedValueByBase(viewPort.PhysicalInterval.MinX - 3 * signedMarkStep, signedMarkStep);
				double xMaxLabel = FormatingString.RoundedValueByBase(viewPort.PhysicalInterval.MaxX + 3 * signedMarkStep, signedMarkStep);
				double currMarkPysicalValue = xMinLabel;

				if (signedMarkStep > 0) 
				{
					string prevDatetimeString = string.Empty;
                    // If the largest label value has no day part, the date line is suppressed for
                    // every mark.
                    bool doesntShowDatePart = timeConverter == null ? TimeSpan.FromSeconds(xMaxLabel).Days == 0 : timeConverter.GetDatePartAsStringFromSeconds(xMaxLabel).Trim() == "0";
			
					// The lower-bound test also ends the loop if the value ever becomes NaN,
					// because comparisons with NaN are false.
					while (currMarkPysicalValue < xMaxLabel && currMarkPysicalValue >= xMinLabel)
					{
                        currMarkPysicalValue = Math.Round(currMarkPysicalValue, EPSILON_ZERO_EXPONENT);
                        TimeSpan ts;
                        string markText1;
                        string markText2;
                        if (viewPort.IsVisibleInPhysical(currMarkPysicalValue))
						{
                            if (Math.Abs(currMarkPysicalValue) < EPSILON_ZERO)
                            {
                                currMarkPysicalValue = 0;
                            }
                            if (timeConverter == null)
                            {
                                // Without a converter, the value splits into whole days for the
                                // date line and the remainder as the time of day; 90000 seconds
                                // gives 1 day and a one-hour remainder.
                                ts = TimeSpan.FromSeconds(currMarkPysicalValue);
                                markText1 = ts.Days.ToString();
                                markText2 = CommonUtils.TimeSpanToString(ts.Subtract(TimeSpan.FromDays(ts.Days)), true);
                            }
                            else
                            {
                                markText1 = timeConverter.GetDatePartAsStringFromSeconds(currMarkPysicalValue);
                                markText2 = timeConverter.GetTimePartAsStringFromSeconds(currMarkPysicalValue);
                            }
                            // When dates are suppressed, markText1 equals the previous text, so no
                            // date line is appended and the previous text stays unchanged.
                            if (doesntShowDatePart)
                            {
                                markText1 = prevDatetimeString;
                            }
							// The date line is appended below the time only when it differs from
							// the previous mark's, so each date appears once, at the first visible
							// mark of that day.
							if (markText1 != prevDatetimeString)
							{
								markText2 += Environment.NewLine + markText1;
							}
							prevDatetimeString = markText1;
							int markSafetyArea = CalculateSafetyAreasForAxisLabels(viewPort, simpleDrawer, font, markText2, titleText, isVertical);
							AddSignedMark(signedAxisMarks, currMarkPysicalValue, markText2, markSafetyArea, signedMarkStep, viewPort, isVertical);
						}
						// Minor marks follow every step, including steps whose labelled mark is
						// off screen, so ticks continue up to the edges of the view.
						AddUnsignedMarks(axisMarks, currMarkPysicalValue, unsignedMarkCount, unsignedMarkStep, signedMarkStep, viewPort);

                        // Stops when the step is too small to change a large value, since the walk
                        // would otherwise never advance.
                        if (currMarkPysicalValue == currMarkPysicalValue + signedMarkStep)
                            break;
						currMarkPysicalValue += signedMarkStep;
					}
				}
			}
			catch (Exception){}
			return suggestedMarksAmount;
		}

		/// <summary>
		/// This is the numeric counterpart. With a drawer, the mark count comes from
		/// DeriveAppropriateAmountOfSignedMarks. The raw step is then snapped by
		/// GetNormalizedUnitStep, which applies the 0.1/0.2/0.5 ladder only on horizontal axes.
		/// </summary>
		internal int GenerateMarks(ISimpleDrawer simpleDrawer, Font font, IViewPort1D viewPort, ISignedAxisMarkArray signedAxisMarks, IAxisMarkArray axisMarks, int suggestedMarksAmount, bool isVertical, string titleText)
		{
			try
			{
				signedAxisMarks.Clear();
				axisMarks.Clear();
                if (simpleDrawer != null)
                {
                    suggestedMarksAmount = DeriveAppropriateAmountOfSignedMarks(simpleDrawer, font, viewPort, isVertical, suggestedMarksAmount);
                }
				double signedMarkPhysicalStep =  Math.Abs(viewPort.PhysicalInterval.SizeX/suggestedMarksAmount);
				double signedMarkStep = GetNormalizedUnitStep(signedMarkPhysicalStep, !isVertical);

				int signedMarkStepReal = Math.Abs(viewPort.ConvertToDeviceInterval(signedMarkStep));
				int unsignedMarkCount = GetUnsignedMarksCount(signedMarkStepReal);
				double unsignedMarkStep = signedMarkStep/unsignedMarkCount;
				double xMinLabel = FormatingString.RoundedValueByBase(viewPort.PhysicalInterval.MinX - 3 * signedMarkStep, signedMarkStep);
				double xMaxLabel = FormatingString.RoundedValueByBase(viewPort.PhysicalInterval.MaxX + 3 * signedMarkStep, signedMarkStep);
				double currMarkPysicalValue = xMinLabel;
				
				if (signedMarkStep > 0) 
				{
					while (currMarkPysicalValue < xMaxLabel && currMarkPysicalValue >= xMinLabel)
					{
                        currMarkPysicalValue = Math.Round(currMarkPysicalValue, EPSILON_ZERO_EXPONENT);
						//Add signed mark and label
						if (viewPort.IsVisibleInPhysical(currMarkPysicalValue))
						{
							string markText = FormatingString.ToString(currMarkPysicalValue);
							int markSafetyArea = CalculateSafetyAreasForAxisLabels(viewPort, simpleDrawer, font, markText, titleText, isVertical);
							AddSignedMark(signedAxisMarks, currMarkPysicalValue, markText, markSafetyArea, signedMarkStep, viewPort, isVertical);
						}
						AddUnsignedMarks(axisMarks, currMarkPysicalValue, unsignedMarkCount, unsignedMarkStep, signedMarkStep, viewPort);

                        if (currMarkPysicalValue == currMarkPysicalValue + signedMarkStep)
                            break;

						currMarkPysicalValue += signedMarkStep;
					}
				}
			}
			catch (Exception){}
			return suggestedMarksAmount;
		}

		/// <summary>
		/// For Type 0, the point is half the text width inside the right boundary, at the vertical
		/// middle. For other types, it is at the horizontal middle, half the text height below the
		/// top.
		/// </summary>
		internal Point GetAxisTitleLocationPoint(AxisMarkTitle axisTitleArea, ISimpleDrawer simpleDrawer, string title)
		{
			Size textSize = simpleDrawer.GetStringSize(title, axisTitleArea.Settings.Text.Font.Font);
			int x = (axisTitleArea.Type == 0) ? axisTitleArea.AreaBoundary.Right - textSize.Width/2 : axisTitleArea.LocalMiddle.X;
			int y = (axisTitleArea.Type == 0) ? axisTitleArea.LocalMiddle.Y : axisTitleArea.AreaBoundary.Top + textSize.Height/2;
			return new Point(x,y);
		}

		/// <summary>
		/// Snaps a raw step in seconds up to the next rung of a ladder of round intervals, from 10
		/// seconds to 12 hours, and beyond that to whole days. Because the comparisons are strict,
		/// a value equal to a rung moves to the next one. For example, 45 becomes 60, 60 becomes
		/// 90, 7000 becomes 7200, and 100000 becomes 172800.
		/// </summary>
		private static double AdjustTimeStep(double baseValue)
		{
			double markStep;

			if (baseValue < 10)
			{
				markStep = 10;
			}
			else if (baseValue < 15)
			{
				markStep = 15;
			}
			else if (baseValue < 20)
			{
				markStep = 20;
			}
			else if (baseValue < 30)
			{
				markStep = 30;
			}
			else if (baseValue < 60)
			{
				markStep = 60;
			}
			else if (baseValue < 90)
			{
				markStep = 90;
			}
			else if (baseValue < 120)
			{
				markStep = 120;
			}
			else if (baseValue < 180)
			{
				markStep = 180;
			}
			else if (baseValue < 360)
			{
				markStep = 360;
			}
			else if (baseValue < 720)
			{
				markStep = 720;
			}
			else if (baseValue < 1200)
			{
				markStep = 1200;
			}
			else if (baseValue < 1800)
			{
				markStep = 1800;
			}
			else if (baseValue < 3600)
			{
				markStep = 3600;
			}
			else if (baseValue < 3600*1.5)
			{
				markStep = 3600*1.5;
			}
			else if (baseValue < 3600*2)
			{
				markStep = 3600*2;
			}
			else if (baseValue < 3600*3)
			{
				markStep = 3600*3;
			}
			else if (baseValue < 3600*4)
			{
				markStep = 3600*4;
			}
			else if (baseValue < 3600*6)
			{
				markStep = 3600*6;
			}
			else if (baseValue < 3600*8)
			{
				markStep = 3600*8;
			}
			else if (baseValue < 3600*12)
			{
				markStep = 3600*12;
			}
			else
			{
				markStep = 3600*24;
				while (markStep < baseValue)
				{
					markStep += 3600*24;
				}
			}
			return markStep;
		}

		/// <summary>
		/// Picks how many minor marks go between labels from the label spacing in pixels minus 2.
		/// Above 30 gives 10, above 10 gives 5, above 5 gives 1, and otherwise none. For example,
		/// 25 pixels gives 23 and so 5 marks.
		/// </summary>
		private static int GetUnsignedMarksCount(int signedMarkStepInDeviceUnits)
		{
			int ret = 0;
			try
			{
				int diff = signedMarkStepInDeviceUnits - 2;
				if (diff > 30)
				{
					ret = 10;
				}
				else if (diff > 10)
				{
					ret = 5;
				}
				else if (diff > 5)
				{
					ret = 1;
				}
				else
				{
					ret = 0;
				}
			}
			catch (Exception){}
			return ret;
		}

        /// <summary>
        /// Iterates toward a stable mark count. Each pass snaps the step and measures the wider of
        /// the two end label strings. It sets the step to 1.5 times that width, or 1.75 times the
        /// height on vertical axes, converted to physical units, and recomputes the count. It stops
        /// once the count changes by at most one, or after twelve passes.
        /// </summary>
        private static int DeriveAppropriateAmountOfSignedMarks(ISimpleDrawer simpleDrawer, Font font, IViewPort1D viewPort, bool isVertical, int suggestedMarksAmount)
        {
            double signedMarkPhysicalStep = Math.Abs(viewPort.PhysicalInterval.SizeX / suggestedMarksAmount);
            bool ok = false;
            int iteration = 0;
            while (!ok)
            {
                double normalizedStep = GetNormalizedUnitStep(signedMarkPhysicalStep, !isVertical);
                double xMinLabel = FormatingString.RoundedValueByBase(viewPort.PhysicalInterval.MinX - 3 * normalizedStep, normalizedStep);
                double xMaxLabel = FormatingString.RoundedValueByBase(viewPort.PhysicalInterval.MaxX + 3 * normalizedStep, normalizedStep);
                Size maximumSize1 = simpleDrawer.GetStringSize(xMinLabel.ToString(), font);
                Size maximumSize2 = simpleDrawer.GetStringSize(xMaxLabel.ToString(), font);
                signedMarkPhysicalStep = isVertical ? Math.Abs(viewPort.ConvertToPhysicalInterval((int)(Math.Max(maximumSize1.Height, maximumSize2.Height) * 1.75))) :
                                                     Math.Abs(viewPort.ConvertToPhysicalInterval((int)(Math.Max(maximumSize1.Width, maximumSize2.Width) * 1.5)));
                int tempSuggestedMarksAmount = (int)Math.Ceiling(Math.Abs(viewPort.PhysicalInterval.SizeX / signedMarkPhysicalStep));
                ok = (Math.Abs(tempSuggestedMarksAmount - suggestedMarksAmount) <= 1) || iteration > 10;
                suggestedMarksAmount = tempSuggestedMarksAmount;
                iteration++;
            }
            return suggestedMarksAmount;
        }

		/// <summary>
		/// Splits the step into the power of ten at or above it and a mantissa in (0.1, 1]. With
		/// beautification, the mantissa snaps up to 0.1, 0.2 or 0.5, and anything larger keeps the
		/// full power: 37 gives 100 and 0.37, so the result is 50. Without it, the mantissa is
		/// rounded to one decimal, so 37 gives 0.4 and the result is 40.
		/// </summary>
		private static double GetNormalizedUnitStep(double unit, bool beautification)
		{
			double ret = 0;
			try
			{
				int orderOfPhysicalStep = (int)Math.Ceiling(Math.Log10(unit));
				double quantumCount = Math.Pow(10, orderOfPhysicalStep);
				double pysicalStep = Math.Abs(unit/quantumCount);
				ret = quantumCount;
				if (!beautification)
				{
					pysicalStep = (int)Math.Round(pysicalStep*10)/10.0;
					ret *= pysicalStep;
				}
				else
				{
					if (pysicalStep <= 0.1)
					{
						ret *= 0.1;
					}
					else if (pysicalStep <= 0.2)
					{
						ret *= 0.2;
					}
					else if (pysicalStep <= 0.5)
					{
						ret *= 0.5;
					}
				}
			}
			catch (Exception){}
			return ret;
		}

		/// <summary>
		/// Returns the pixel room a label needs beside its mark. Vertically, this is 60% of the
		/// label height plus 80% of the title height; horizontally, 30% of the label width plus
		/// 120% of the title width. With no drawer it returns zero, so only the mark position
		/// itself is tested.
		/// </summary>
		private static int CalculateSafetyAreasForAxisLabels(IViewPort1D viewPort, ISimpleDrawer simpleDrawer, Font font, string markText, string titleText, bool isVertical)
		{
			if (simpleDrawer == null)
			{
				return 0;
			}
			Size markSize = simpleDrawer.GetStringSize(markText, font);
			Size titleSize = simpleDrawer.GetStringSize(titleText, font);
			return Math.Abs(isVertical ? (int)(markSize.Height * 0.6 + titleSize.Height * 0.8) : (int)(markSize.Width * 0.3 + 1.2 * titleSize.Width));
		}

		/// <summary>
		/// Adds a mark if the whole range is narrower than one step and the mark is visible. It
		/// also adds one if a point 0.4 of a step beyond the mark (vertical) or 0.1 of a step
		/// beyond it (horizontal) is visible. The text is kept only if the position offset by the
		/// safety area is also visible, back on vertical axes and forward on horizontal ones;
		/// otherwise the mark is added with empty text.
		/// </summary>
		private static void AddSignedMark(ISignedAxisMarkArray signedAxisMarks, double physicalMarkValue, string markText, int markSafetyArea, double signedMarkStep, IViewPort1D viewPort, bool isVertical)
		{
			if (viewPort.PhysicalInterval.SizeX < signedMarkStep && viewPort.IsVisibleInPhysical(physicalMarkValue) ||
				(isVertical && viewPort.IsVisibleInPhysical(physicalMarkValue+signedMarkStep*0.4) ||
				(!isVertical && viewPort.IsVisibleInPhysical(physicalMarkValue+signedMarkStep*0.1))))
			{
				int drawingValue = viewPort.ConvertToDevice(physicalMarkValue);
				if (viewPort.IsVisibleInDevice(isVertical ? drawingValue - markSafetyArea : drawingValue + markSafetyArea))
				{
					signedAxisMarks.Add(drawingValue, markText);
				}
				else
				{
					signedAxisMarks.Add(drawingValue, string.Empty);
				}
			}
		}

		/// <summary>
		/// Places minor marks at 1 to count minor steps past the labelled value, keeping each one
		/// whose point 0.2 of a labelled step ahead is visible. For example, a step of 10 with 5
		/// marks places them 2, 4, 6, 8 and 10 past the label.
		/// </summary>
		private static void AddUnsignedMarks(IAxisMarkArray axisMarks, double physicalSignedMarkValue, int unsignedMarkCount, double unsignedMarkStep, double signedMarkStep, IViewPort1D viewPort)
		{
			for (int i = 1; i <= unsignedMarkCount; i++)
			{
				double physicalMarkValue = physicalSignedMarkValue+ (i*unsignedMarkStep);
				if (viewPort.IsVisibleInPhysical(physicalMarkValue+signedMarkStep*0.2))
				{
					axisMarks.Add(viewPort.ConvertToDevice(physicalMarkValue));
				}
			}
		}
	}
}
