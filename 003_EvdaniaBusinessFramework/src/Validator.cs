/*
 * Collects validation results in a hash set and keeps running error and warning counts in step
 * with it. Gips-category results count only while gips mode is on. Results come in through the
 * AddErrorMessage overloads or RaiseValidationFailed, which also attach entity-bound results to
 * their entity's error list and raise ValidationFailed. The Clear overloads and Merge remove
 * results and decrement the counters, so every insert or removal must go through IncreaseCounter
 * or DecrementCounter to keep AnzahlFehler and AnzahlWarnungen correct. The exports and
 * GetListGroesserGleich filter results by the ValidationCategories list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evdania.Extran.Database;

namespace Evdania.Business.Framework
{
    public class Validator
    {
        /// <summary>
        /// Duplicate detection in every add path depends on how ValidateResult defines equality,
        /// because a result that equals a stored one replaces it rather than adding a second entry.
        /// </summary>
        private HashSet<ValidateResult> results = new HashSet<ValidateResult>();
        private String gipsCategoryName = "Gips";

        /// <summary>
        /// Write-only. When the mode actually changes, both counters are rebuilt from zero over all
        /// stored results, because gips-category results are counted in gips mode and skipped
        /// outside it.
        /// </summary>
        public bool IsGips
        {
            set
            {
                if (value != _isGips)
                {
                    _isGips = value;

                    anzahlFehler = 0;
                    anzahlWarnungen = 0;

                    foreach (ValidateResult res in results)
                    {
                        IncreaseCounter(res);
                    }
                }
            }
        }

        /// <summary>
        /// Results in the "Gips" category are skipped unless gips mode is on. Error and Fatal add
        /// to the error count, while Information and Warning add to the warning count. For example,
        /// a Fatal result in category "Gips" with gips mode off changes nothing.
        /// </summary>
        private void IncreaseCounter(ValidateResult result)
        {
            if (_isGips || result.Category != gipsCategoryName)
            {
                if (result.Typ == ValidationType.Error || result.Typ == ValidationType.Fatal)
                {
                    anzahlFehler += 1;
                }
                else
                {
                    anzahlWarnungen += 1;
                }
            }
        }

        /// <summary>
        /// Uses the same filter as IncreaseCounter, so adding and then removing a result in the
        /// same mode leaves the counters unchanged.
        /// </summary>
        private void DecrementCounter(ValidateResult result)
        {
            if (_isGips || result.Category != gipsCategoryName)
            {
                if (result.Typ == ValidationType.Error || result.Typ == ValidationType.Fatal)
                {
                    anzahlFehler -= 1;
                }
                else
                {
                    anzahlWarnungen -= 1;
                }
            }
        }

        public IEnumerable<ValidateResult> ResultList
        {
            // Exposes the live set rather than a copy, so adding or removing results while a
            // caller enumerates it makes HashSet throw InvalidOperationException.
            get { return results.AsEnumerable(); }
        }

        private int anzahlFehler;
        private int anzahlWarnungen;

        private bool _isGips;

        private List<String> validationCategories = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="Validator"/> class.
        /// </summary>
        public Validator(bool isGips)
        {
            // No recount is needed here because the result set starts empty.
            _isGips = isGips;
        }

        #region EventHandler
        /// <summary>
        /// Represents the method that will handle the ValidationFailed event
        /// </summary>
        public event EventHandler<ValidationFailedEventArgs> ValidationFailed;

        /// <summary>
        /// Raises the <see cref="E:ValidationFailed"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Evdania.Business.Framework.ValidationFailedEventArgs"/> instance containing the event data.</param>
        protected void OnValidationFailed(ValidationFailedEventArgs e)
        {
            // Copying the event to a local first means a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            EventHandler<ValidationFailedEventArgs> handler = ValidationFailed;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Raises the validation failed.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="entityValidate">The entity validate.</param>
        /// <param name="hashCodePart">The hash code part.</param>
        /// <param name="property">The property.</param>
        public void RaiseValidationFailed(ValidateResult result, IValidateObject entityValidate, int hashCodePart, string property)
        {
            // The entity that owns the result can differ from the validated object, for example
            // when a sub-object of an entity is validated.
            var entity = entityValidate.ValidationEntity;

            result.Objektname = entity.Name;
            result.Objekttyp = entity.Objektart;

            // Drops a trailing "DO" from the type name, so "OrderDO" is reported as "Order".
            if(result.Objekttyp.EndsWith("DO"))
            {
                result.Objekttyp = result.Objekttyp.Substring(0, result.Objekttyp.Length - 2);
            }

            result.ObjektId = entity.Id;
            result.HashCodePart = hashCodePart;

            // This is a reference comparison. For a sub-object, the display-name key is prefixed
            // with the sub-object's type name: type "AddressCheck" with property "Zip" looks up
            // "AddressCheck_Zip", and an empty property looks up "AddressCheck_ClassName".
            if (entity == entityValidate)
            {
                result.Property = entity.GetDisplayName(property);
            }
            else
            {
                if (string.IsNullOrEmpty(property))
                {
                    result.Property = entity.GetDisplayName(entityValidate.GetType().Name + "_ClassName");
                }
                else
                {
                    result.Property = entity.GetDisplayName(entityValidate.GetType().Name + "_" + property);
                }
            }

            result.PropertyName = property;
            result.Source = entity;

            // When no error number is given, the hash-code part, which is the message hash for the
            // AddErrorMessage overloads, is used as the error number.
            if (string.IsNullOrEmpty(result.ErrorNumber))
            {
                result.ErrorNumber = hashCodePart.ToString();
            }

            // Removing and then adding replaces a stored equal result with this newer instance.
            // The counter rises only for results not already present, so reporting the same
            // failure again does not count it twice.
            if (results.Contains(result))
            {
                results.Remove(result);
            }
            else
            {
                IncreaseCounter(result);
            }

            results.Add(result);
            // Registers the result on the entity. Clear(entity) later reads that list to find what
            // to remove from this validator.
            entity.InternalAddError(result);

            // firing event
            ValidationFailedEventArgs evt = new ValidationFailedEventArgs { Result = result };
            this.OnValidationFailed(evt);
        }

        /// <summary>
        /// Adds the error message.
        /// </summary>
        /// <param name="typ">The typ.</param>
        /// <param name="objektname">The objektname.</param>
        /// <param name="objekttyp">The objekttyp.</param>
        /// <param name="message">The message.</param>
        /// <param name="errorNumber">The error number.</param>
        /// <param name="category">The category.</param>
        public void AddErrorMessage(ValidationType typ, string objektname, string objekttyp, string message, string errorNumber, string category)
        {
            // Overload for results not tied to an entity: ObjektId is -1 and no Source is assigned
            // here. Such results are what MergeRest picks up when Source is null.
            ValidateResult result = new ValidateResult();

            result.Typ = typ;
            result.Message = message;
            result.Objektname = objektname;
            result.Objekttyp = objekttyp;

            result.HashCodePart = message.GetHashCode();

            result.ObjektId = -1;
            result.Property = string.Empty;

            result.CommentID = 0;

            result.Category = category;

            // A null or empty error number falls back to the message hash in text form.
            if (string.IsNullOrEmpty(errorNumber))
            {
                result.ErrorNumber = result.HashCodePart.ToString();
            }
            else
            {
                result.ErrorNumber = errorNumber;
            }

            // Same replace-or-count logic as RaiseValidationFailed, but nothing is added to an
            // entity's error list.
            if (results.Contains(result))
            {
                results.Remove(result);
            }
            else
            {
                IncreaseCounter(result);
            }

            results.Add(result);

            // firing event
            ValidationFailedEventArgs evt = new ValidationFailedEventArgs { Result = result };
            this.OnValidationFailed(evt);
        }

        public void AddErrorMessage(ValidationType typ, string objektname, string objekttyp, string message)
        {
            // An empty category means the result passes every category filter in the exports and
            // in GetListGroesserGleich.
            AddErrorMessage(typ, objektname, objekttyp, message, null, "");
        }

        public void AddErrorMessage(ValidationType typ, string objektname, string objekttyp, string message, string kategorie)
        {
            AddErrorMessage(typ, objektname, objekttyp, message, null, kategorie);
        }

        public void AddErrorMessage(ValidationType typ, BusinessEntity entity, string property, string message, string category)
        {
            // An empty error number is later replaced by the message hash in
            // RaiseValidationFailed.
            AddErrorMessage(typ, entity, property, message, "", category);
        }

        public void AddErrorMessage(ValidationType typ, BusinessEntity entity, string property, string message)
        {
            AddErrorMessage(typ, entity, property, message, "", "");
        }

        public void AddErrorMessage(ValidationType typ, BusinessEntity entity, string property, string message, string errorNumber, string category)
        {
            ValidateResult result = new ValidateResult();

            result.Typ = typ;
            result.Message = message;
            result.ErrorNumber = errorNumber;
            result.CommentID = 0;

            result.Category = category;

            // The message hash becomes the HashCodePart that identifies this rule's result on the
            // entity, so a null message throws NullReferenceException here.
            RaiseValidationFailed(result, entity, message.GetHashCode(), property);
        }
        #endregion

        /// <summary>
        /// Liste der Validierungskategorien. Nur Validierungsergebnisse, deren Kategorien
        /// in der Liste enthalten sind, werden validiert.
        /// </summary>
        public List<string> ValidationCategories
        {
            get
            {
                return validationCategories;
            }
            set
            {
                validationCategories = value;
            }
        }

        /// <summary>
        /// Fügt eine Validierungskategorie der ValidatonCategorie-Liste hinzu.
        /// </summary>
        /// <param name="category">string</param>
        public void ValidationCategoryAdd(string category)
        {
            // Categories are stored in upper case so that ExportToResultDB, which upper-cases each
            // result's category, can match them. A category already present is not added again.
            if (!validationCategories.Contains(category.ToUpper()))
            {
                validationCategories.Add(category.ToUpper());
            }
        }

        /// <summary>
        /// Validatorergebnis.
        /// </summary>
        /// <returns>List ValidateResult</returns>
        public List<ValidateResult> GetListAll()
        {
            // Returns every result, including gips-category ones, whatever the mode.
            return results.ToList<ValidateResult>();
        }

        /// <summary>
        /// Validatorergebnis.
        /// </summary>
        /// <returns>List ValidateResult</returns>
        public List<ValidateResult> GetList()
        {
            // Outside gips mode, results in the "Gips" category are hidden, which matches what the
            // counters include.
            if (_isGips)
            {
                return results.ToList<ValidateResult>();
            }
            else
            {
                return results.Where(ent => ent.Category != gipsCategoryName).ToList<ValidateResult>();
            }
        }

        /// <summary>
        /// Returns 0 outside gips mode. The literal "Gips" is the same value as gipsCategoryName.
        /// </summary>
        public int CountGipsErrors()
        {
            if (_isGips)
            {
                return results.Count(ent => ent.Category == "Gips" && (ent.Typ == ValidationType.Error || ent.Typ == ValidationType.Fatal));
            }

            return 0;
        }

        /// <summary>
        /// Anzahl Validationergebnisse
        /// </summary>
        public int Anzahl
        {
            get
            {
                // Counts every stored result. Unlike the error and warning counters, this total
                // ignores the gips filter.
                return results.Count;
            }
        }

        /// <summary>
        /// Anzahl Validationwarnungen
        /// </summary>
        public int AnzahlWarnungen
        {
            get
            {
                return anzahlWarnungen;
            }
        }

        /// <summary>
        /// Anzahl Validationfehler
        /// </summary>
        public int AnzahlFehler
        {
            get
            {
                return anzahlFehler;
            }
        }

        /// <summary>
        /// Validationergebnisse filtern nach Validationtype
        /// </summary>
        public List<ValidateResult> GetList(ValidationType valType)
        {
            // Exact severity match only.
            var list = results.Where(delegate(ValidateResult result) { return result.Typ == valType; });
            return list.ToList();
        }

        public List<ValidateResult> GetListGroesserGleich(ValidationType valType)
        {
            // Relies on the enum order Information < Warning < Error < Fatal, so passing Warning
            // returns Warning, Error and Fatal results. A result with a category is kept only if
            // that category is in ValidationCategories, compared without regard to case.
            var list = results.Where(delegate(ValidateResult result) { return result.Typ >= valType && (String.IsNullOrEmpty(result.Category) || !(null == validationCategories.Find(delegate(string str) { return String.Equals(str, result.Category, StringComparison.OrdinalIgnoreCase); }))); });
            return list.ToList();
        }

        /// <summary>
        /// Export der Validierungsergebnisse auf eine Ergebnisdatenbank
        /// </summary>
        /// <param name="db">DirectDatabase</param>
        public void ExportToResultDB(DirectDatabase db)
        {
            // This export compares against the upper-cased category. A list assigned through the
            // ValidationCategories setter with lower-case entries therefore matches in
            // GetListGroesserGleich but not here.
            foreach (ValidateResult result in results)
            {
                // if Category is not set in ValidateResult, it will be shown in every case
                if (String.IsNullOrEmpty(result.Category) || validationCategories.Contains(result.Category.ToUpper()))
                {
                    result.ExportToResultDB(db);
                }
            }
        }

        /// <summary>
        /// Export der Validierungsergebnisse auf die Modelldatenbank
        /// </summary>
        /// <param name="db">DirectDatabase</param>
        public void ExportToModelDB(DirectDatabase db)
        {
            // No category filter applies here: every result is written.
            foreach (ValidateResult result in results)
            {
                result.ExportToModelDB(db);
            }
        }

        /// <summary>
        /// Validatorergebnisse entfernen.
        /// </summary>
        public void Clear()
        {

            // Clears the error list of each result's source entity before emptying the set, so
            // entity-bound and validator state are reset together.
            foreach (ValidateResult result in results)
            {
                if (result.Source != null)
                {
                    result.Source.ErrorList.Clear();
                }
            }

            results.Clear();
            anzahlFehler = 0;
            anzahlWarnungen = 0;
        }

        public void Clear(BusinessEntity entity)
        {
            // Takes a snapshot of the entity's error-list values, then decrements and removes each
            // one from this validator.
            List<ValidateResult> removeList = entity.ErrorList.Select(ent => ent.Value).ToList<ValidateResult>();

            foreach (ValidateResult hashValue in removeList)
            {
                DecrementCounter(hashValue);
                results.Remove(hashValue);
            }

            // Empties the entity's own error list after its results have left the set.
            entity.InternalClearErrors();
        }

        /// <summary>
        /// Moves the results recorded for object id altId from src into this validator and
        /// re-points them to neu.Id. Each result's source entity is updated along the way.
        /// </summary>
        public void Merge(Validator src, int altId, IBusinessEntity neu)
        {
            // Copied into a list because src.results is changed inside the loop.
            List<ValidateResult> listMove = src.results.Where(ent => ent.ObjektId == altId).ToList<ValidateResult>();

            foreach (ValidateResult eachResult in listMove)
            {
                // An equal result already held here is removed and uncounted, using the stored
                // instance for its type and category, so the moved result is counted once when it
                // is added.
                if (results.Contains(eachResult))
                {
                    DecrementCounter(results.First(ent => ent.Equals(eachResult)));
                    results.Remove(eachResult);
                }

                // Detaches the result from its source entity by hash-code part before it is
                // re-added below.
                eachResult.Source.InternalRemoveError(eachResult.HashCodePart);

                // Removed from src while ObjektId still holds its old value. This matters if
                // ObjektId takes part in the result's hash code, because the lookup would
                // otherwise miss.
                src.results.Remove(eachResult);

                eachResult.ObjektId = neu.Id;

                // HashSet.Add does not throw ArgumentException, so this catch covers only
                // InternalAddError. When it fires, the result stays in this validator and is still
                // counted.
                try
                {
                    if (results.Add(eachResult))
                    {
                        IncreaseCounter(eachResult);
                    }
                    eachResult.Source.InternalAddError(eachResult);
                }
                catch (ArgumentException)
                { }
            }
        }

        /// <summary>
        /// all other errors which are not in gips, e.g: Validation in Extension, which is missuing in Gips at this moment
        /// </summary>
        /// <param name="src"></param>
        public void MergeRest(Validator src)
        {
            // Copies results that have no source entity, such as those from the string-based
            // AddErrorMessage overloads. Unlike Merge, it leaves them in src and does not change
            // their ObjektId.
            List<ValidateResult> listMove = src.results.Where(ent => ent.Source == null).ToList<ValidateResult>();

            foreach (ValidateResult eachResult in listMove)
            {
                try
                {
                    if (results.Add(eachResult))
                    {
                        IncreaseCounter(eachResult);
                    }
                }
                catch (ArgumentException)
                { }
            }
        }

        /// <summary>
        /// Removes the single result a rule, identified by its hash code, recorded for an entity.
        /// </summary>
        public void Clear(BusinessEntity entity, int hashcodeRule)
        {
            bool contained = false;

            // Looks the result up on the entity first. When the entity does not hold it, a probe
            // with only ObjektId and HashCodePart set is checked against the set instead; that
            // probe can match only if ValidateResult equality rests on these fields.
            ValidateResult validationResult = entity.InternalFindError(hashcodeRule);

            //  for backward compatibility...
            if (validationResult == null)
            {
                validationResult = new ValidateResult();
                validationResult.ObjektId = entity.Id;
                validationResult.HashCodePart = hashcodeRule;

                contained = results.Contains(validationResult);
            }
            else
            {
                contained = true;
            }

            // The id check stops a result that belongs to another object id from being removed
            // through this entity.
            if (contained && entity.Id == validationResult.ObjektId)
            {
                DecrementCounter(validationResult);

                if (results.Remove(validationResult))
                {
                    // The entity's list is updated only when the set actually held the result.
                    entity.InternalRemoveError(hashcodeRule);
                }
            }
        }
    }
}
