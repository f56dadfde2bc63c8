/*
 * Turns sequences and dictionaries into sources for MVC dropdowns. Each entry's value and text
 * come from caller-supplied delegates, converted with ToString. Selection is either left to
 * SelectList and MultiSelectList to resolve, or, in ToSelectListItems, set directly on each item
 * by comparing strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace ALROREN.Portal.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Projects each element into a SelectListItem, then has SelectList read the Value, Text
        /// and Group.Name properties back by name. When group is null, every item's Group is null.
        /// The value and text delegates must not return null, because ToString is called on their
        /// results.
        /// </summary>
        public static SelectList ToSelectList<T>(
            this IEnumerable<T> enumerable,
            Func<T, object> value,
            Func<T, object> text,
            object selectedValue = null,
            Func<T, string> group = null) where T : class
        {
            return new SelectList(
                      enumerable.Select(x => new SelectListItem
                      {
                          Value = value(x).ToString(),
                          Text = text(x).ToString(),
                          Group = group == null ? null : new SelectListGroup()
                          {
                              Name = group(x)
                          }
                      }),
                      dataValueField: "Value",
                      dataTextField: "Text",
                      selectedValue: selectedValue,
                      dataGroupField: "Group.Name"
       );
        }

        /// <summary>
        /// selectedValues is typed as TValue so callers can pass the same type the value selector
        /// returns. MultiSelectList then marks the projected items whose values match.
        /// </summary>
        public static MultiSelectList ToMultiSelectList<T, TValue>(
           this IEnumerable<T> enumerable,
           Func<T, TValue> value,
           Func<T, object> text,
           IEnumerable<TValue> selectedValues = null) where T : class
        {
            return new MultiSelectList(
                      enumerable.Select(x => new SelectListItem
                      {
                          Value = value(x).ToString(),
                          Text = text(x).ToString(),
                      }),
                      dataValueField: "Value",
                      dataTextField: "Text",
                      selectedValues: selectedValues
       );
        }

        public static IEnumerable<SelectListItem> ToSelectListItems<T>(
            this IEnumerable<T> enumerable,
            Func<T, object> value,
            Func<T, object> text,
            object selectedValue = null,
            Func<T, bool> disabled = null) where T : class
        {
            // Putting in an always-false predicate lets the projection call disabled without a
            // null check.
            disabled = disabled ?? (x => false);

            // Selection uses string equality. A selectedValue of 5 matches an item whose value
            // delegate returns the int 5, since both become "5".
            var selectedValueAsText = selectedValue?.ToString();

            // The result is lazy: the delegates run each time the sequence is enumerated, not when
            // this method returns.
            return enumerable.Select(x =>
           {
               var valueAsText = value(x).ToString();

               return new SelectListItem
               {
                   Value = valueAsText,
                   Text = text(x).ToString(),
                   Selected = valueAsText == selectedValueAsText,
                   Disabled = disabled(x)
               };
           });
        }

        /// <summary>
        /// The item value always comes from the key. keyAsValue only changes the text. For {1:
        /// "A"}, the item has value "1" and text "A", or text "1" when keyAsValue is true.
        /// </summary>
        public static SelectList ToSelectList<TKey, TValue>(
            this Dictionary<TKey, TValue> dictionary,
            object selectedValue = null,
            bool keyAsValue = false)
        {
            const string key = "Key";

            var value = keyAsValue ? key : "Value";

            return new SelectList(dictionary, key, value, selectedValue);
        }
    }
}
