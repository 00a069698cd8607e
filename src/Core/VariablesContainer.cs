/*
 * Stores typed settings as strings under string keys, so they can be saved as a plain dictionary.
 * PresistantProgress puts GetDictionary into the save and passes the loaded one back to the
 * constructor. Each getter returns the caller's default when the key is missing or the text fails
 * to parse.
 */
using System.Collections.Generic;
using System.Globalization;

namespace RallaLia.DiceBreaker.Core
{
    public class VariablesContainer
    {
        private Dictionary<string, string> _variables;

        public VariablesContainer(Dictionary<string, string> variables)
        {
            // Keeps the passed dictionary itself, not a copy. Null, as for a new game, starts an
            // empty one.
            _variables = variables ?? new Dictionary<string, string>(10);
        }

        public int GetInt(string key, int defaultValue)
        {
            string value;
            int result; 
            if (_variables.TryGetValue(key, out value) && int.TryParse(value, out result))
            {
                return result;
            }

            return defaultValue;
        }

        public void SetInt(string key, int value)
        {
            _variables[key] = value.ToString();
        }

        public float GetFloat(string key, float defaultValue)
        {
            string value;
            float result;
            // Uses invariant culture both when parsing and in SetFloat, so values like 1.5
            // round-trip on any device locale.
            if (_variables.TryGetValue(key, out value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }

            return defaultValue;
        }

        public void SetFloat(string key, float value)
        {
            _variables[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public bool GetBool(string key, bool defaultValue = false)
        {
            string value;
            bool result;
            if (_variables.TryGetValue(key, out value) && bool.TryParse(value, out result))
            {
                return result;
            }

            return defaultValue;
        }

        public void SetBool(string key, bool value)
        {
            _variables[key] = value.ToString();
        }

        public string GetString(string key, string defaultValue)
        {
            string result;
            if (_variables.TryGetValue(key, out result))
            {
                return result;
            }

            return defaultValue;
        }

        public void SetString(string key, string value)
        {
            _variables[key] = value;
        }

        public Dictionary<string, string> GetDictionary()
        {
            // Returns a copy, so a saved snapshot does not change with later Set calls.
            return new Dictionary<string, string>(_variables);
        }
    }
}
