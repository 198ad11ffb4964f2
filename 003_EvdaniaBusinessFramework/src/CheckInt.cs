/*
 * Checks an integer value against optional lower and upper bounds and returns a ValidateResult
 * when the value is out of range. The message format depends on which bounds are set and on
 * whether includeBoundaries allows the bounds themselves. Values in range, or null, return null.
 */
namespace Evdania.Business.Framework
{
	using System;

	public class CheckInt : CheckNumber
	{


		public int? Lower { get; set; }

		public int? Upper { get; set; }


		public override ValidateResult Validate<T>(IValidateObject entity, T wert1)
		{
			if (wert1 == null)
			{
				return null;
			}

			var result = CreateResult();

			// Convert.ToInt32 throws for text that isn't a number or doesn't fit an int, and it
			// rounds a double.
			int val = Convert.ToInt32(wert1);

			if (includeBoundaries)
			{
				if (Lower.HasValue && val < Lower && Lower.HasValue)
				{
					if (Upper.HasValue)
					{
						result.Message = String.Format(Validation.RangeInclude, val, Lower, Upper);
					}
					else
					{
						result.Message = String.Format(Validation.RangeIncludeLower, val, Lower);
					}
					return result;
				}
				if (Upper.HasValue && val > Upper && Upper.HasValue)
				{
					if (Lower.HasValue)
					{
						result.Message = String.Format(Validation.RangeInclude, val, Lower, Upper);
					}
					else
					{
						result.Message = String.Format(Validation.RangeIncludeUpper, val, Upper);
					}
					return result;
				}
			}
			else
			{
				// Exclusive bounds reject the bound itself: with Lower 1 and Upper 10, the value 1
				// fails here with RangeExclude, while the inclusive branch would accept it.
				if (Lower.HasValue && val <= Lower && Lower.HasValue)
				{
					if (Upper.HasValue)
					{
						result.Message = String.Format(Validation.RangeExclude, val, Lower, Upper);
					}
					else
					{
						result.Message = String.Format(Validation.RangeExcludeLower, val, Lower);
					}
					return result;
				}
				if (Upper.HasValue && val >= Upper && Upper.HasValue)
				{
					if (Lower.HasValue)
					{
						result.Message = String.Format(Validation.RangeExclude, val, Lower, Upper);
					}
					else
					{
						result.Message = String.Format(Validation.RangeExcludeUpper, val, Upper);
					}
					return result;
				}
			}
			return null;

		}
	}
}
