/*
 * Describes a report parameter: its name, Type, prompt, kind, null and blank flags, current value
 * and label, and an optional link to a dataset that supplies choices. The three dataset settings
 * are stored whatever the kind, but read back only when the kind is DataSetReference. The static
 * GetType turns a type name string into a Type.
 */
using System;
using System.Data;

namespace BrineBex.RenveTia.Objects
{
    public class ES_R_ReportParameter
    {
        private string name;
        private Type type;
        private string prompt;
        private ES_R_ParameterTypes param_type;
        private bool nullable = false;
        private bool allow_blank = false;
        private object value;
        private object label;
        private string dataset_name;
        private string dataset_value_field;
        private string dataset_label_field;
        private DataTable table;

        public string Name { get { return name; } set { name = value; } }
        public Type Type { get { return type; } set { type = value; } }
        public string Prompt { get { return prompt; } set { prompt = value; } }
        public ES_R_ParameterTypes ParameterType { get { return param_type; } set { param_type = value; } }
        public bool Nullable { get { return nullable; } set { nullable = value; } }
        public bool AllowBlank { get { return allow_blank; } set { allow_blank = value; } }
        public object Value { get { return value; } set { this.value = value; } }
        public object Label { get { return label; } set { label = value; } }
        public string Dataset_Name
        {
            
            get
            {
                // The setter stores any value, so a name set while the kind is something else
                // reads as null and reappears once ParameterType becomes DataSetReference.
                if (ParameterType == ES_R_ParameterTypes.DataSetReference)
                    return dataset_name;
                return null;
            } 
            set { dataset_name = value; }
        }
        public string Dataset_ValueField
        {
            get
            {
                if (ParameterType == ES_R_ParameterTypes.DataSetReference)
                    return dataset_value_field;
                else return null;
            }
             set { dataset_value_field = value; }
        }
        public string Dataset_LabelField { 
            get
            {
                if (ParameterType == ES_R_ParameterTypes.DataSetReference)
                    return dataset_label_field;
                return null;
            } 
            set { dataset_label_field = value; } }
        public DataTable Table { get { return table; } set { table = value; } }
        
        /// <summary>
        /// Matching ignores case because of ToLower, so "Int32" becomes "int32" and maps to int.
        /// Any unlisted name, such as "DateTime", falls back to string, and a null value throws on
        /// ToLower.
        /// </summary>
        public static Type GetType(string value)
        {
            switch (value.ToLower())
            {
                case "string":
                case "system.string":
                    return typeof(string);
                case "int32":
                case "system.int32":
                    return typeof(int);
            }
            return typeof(string);
        }
    }
}
