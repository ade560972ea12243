/*
 * One general settings row of five strings and five ints. Because the class is [Serializable] with
 * public fields, JsonUtility fills the fields by name, and any field missing from the reply keeps
 * its default value.
 */
using System;

namespace JALNEDOR
{
    /// <summary>
    /// 汎用設定Dto (id ごとに各項目の意味が決まっている)
    /// </summary>
    [Serializable]
    public class GeneralDto
    {
        public int id;
        public string string1;
        public string string2;
        public string string3;
        public string string4;
        public string string5;
        public int int1;
        public int int2;
        public int int3;
        public int int4;
        public int int5;
    }
}
