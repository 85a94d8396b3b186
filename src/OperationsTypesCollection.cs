/*
 * Builds a new Hashtable on each call that maps operation codes 416 and 415 to their text
 * descriptions; each Add is wrapped so that a failure skips only that entry.
 */
using System.Collections;

namespace ServerMDLP
{
    public static class OperationsTypesCollection
    {
        public static Hashtable opTypes()
        {
            Hashtable ht = new Hashtable();

            try
            {
                ht.Add(416, "416 − загрузка сведений о приемке ЛП на склад субъекта обращения");
            }
            catch { }

            try
            {
                ht.Add(415, "415 − загрузка сведений об отгрузке ЛП со склада субъекта обращения");
            }
            catch { }

            return ht;
        }
    }
}
