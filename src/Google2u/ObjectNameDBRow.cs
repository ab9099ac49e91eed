/*
 * Holds one row of localized object names as nine trimmed language strings, readable by column
 * position, by underscore-prefixed field name, or through the public fields. The constructor takes
 * an id followed by the nine language values, in the same order the position lookup uses. ToString
 * lists every column for logging.
 */
using UnityEngine;

namespace Google2u
{
    /// <summary>
    /// Serializable so its public language fields can be written out by Unity's serializer.
    /// </summary>
    [System.Serializable]
    public class ObjectNameDBRow:IGoogle2uRow
    {
        public string _English;
        public string _Translation;
        public string _Spanish;
        public string _Chinese;
        public string _German;
        public string _Brazilian;
        public string _French;
        public string _Russian;
        public string _Korean;

        /// <summary>
        /// Each language value is trimmed on the way in, so surrounding whitespace is dropped. A
        /// null argument makes Trim throw, and the row is not built.
        /// </summary>
        public ObjectNameDBRow(	string __STRING_ID,
					string __English,
					string __Translation,
					string __Spanish,
					string __Chinese,
					string __German,
					string __Brazilian,
					string __French,
					string __Russian,
					string __Korean
					)
        {
             _English = __English.Trim();
             _Translation = __Translation.Trim();
             _Spanish = __Spanish.Trim();
             _Chinese = __Chinese.Trim();
             _German = __German.Trim();
             _Brazilian = __Brazilian.Trim();
             _French = __French.Trim();
             _Russian = __Russian.Trim();
             _Korean = __Korean.Trim();
        }

        /// <summary>
        /// Nine language columns, so indexer positions run from 0 to 8.
        /// </summary>
        public int Length { get { return 9; } }

        public string this[int i]
        {
            get
            {
                return GetStringDataByIndex(i);
            }
        }

        public string GetStringDataByIndex(int index)
        {
            string returnString = string.Empty;
            // Positions run English 0, Translation 1, Spanish 2, Chinese 3, German 4, Brazilian 5,
            // French 6, Russian 7, Korean 8. Any other index returns an empty string instead of
            // throwing.
            switch (index)
            {
                case 0: 
                    returnString = _English.ToString();
                    break;
                case 1: 
                    returnString = _Translation.ToString();
                    break;
                case 2: 
                    returnString = _Spanish.ToString();
                    break;
                case 3: 
                    returnString = _Chinese.ToString();
                    break;
                case 4: 
                    returnString = _German.ToString();
                    break;
                case 5: 
                    returnString = _Brazilian.ToString();
                    break;
                case 6: 
                    returnString = _French.ToString();
                    break;
                case 7: 
                    returnString = _Russian.ToString();
                    break;
                case 8: 
                    returnString = _Korean.ToString();
                    break;
            }
            return returnString;
        }

        public string GetStringData(string colID){
            string returnString = string.Empty;
            // Exact, case-sensitive match on the field name including its underscore, e.g.
            // "_French". An unknown name returns an empty string.
            switch (colID)
            {
	                case "_English": 
						returnString = _English.ToString();
						break;
	                case "_Translation": 
						returnString = _Translation.ToString();
						break;
	                case "_Spanish": 
						returnString = _Spanish.ToString();
						break;
	                case "_Chinese": 
						returnString = _Chinese.ToString();
						break;
	                case "_German": 
						returnString = _German.ToString();
						break;
	                case "_Brazilian": 
						returnString = _Brazilian.ToString();
						break;
	                case "_French": 
						returnString = _French.ToString();
						break;
	                case "_Russian": 
						returnString = _Russian.ToString();
						break;
	                case "_Korean": 
						returnString = _Korean.ToString();
						break;
            }
            return returnString;
        }

        /// <summary>
        /// Concatenates every column as {name : value} plus a space, in position order, so the
        /// result ends with a trailing space.
        /// </summary>
        public override string ToString(){
            string returnString = string.Empty;

            returnString += "{_English : " + _English.ToString() + "} ";
            returnString += "{_Translation : " + _Translation.ToString() + "} ";
            returnString += "{_Spanish : " + _Spanish.ToString() + "} ";
            returnString += "{_Chinese : " + _Chinese.ToString() + "} ";
            returnString += "{_German : " + _German.ToString() + "} ";
            returnString += "{_Brazilian : " + _Brazilian.ToString() + "} ";
            returnString += "{_French : " + _French.ToString() + "} ";
            returnString += "{_Russian : " + _Russian.ToString() + "} ";
            returnString += "{_Korean : " + _Korean.ToString() + "} ";
            return returnString;
        }
    }
}
