using System;

namespace BRARERIX.Entity.Configuration
{
     /// <summary>
     /// Name and value pair. Value is always stored as a string, so callers convert it to and from
     /// the type they need.
     /// </summary>
     public class     Setting : BaseEntity<int>
    {

        /// <summary>
        /// Constructor for the Setting
        /// </summary>
        public Setting()
        {
        }

        /// <summary>
        /// Create Instance for the Setting Class
        /// </summary>
        public Setting(string name, string value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Gets or Sets the Name of the Setting
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Gets or Sets the Value of the Setting.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// To String Convertion for the type setting.
        /// </summary>
        /// <returns>Returns the Name of the Setting</returns>
        public override String ToString()
        {
            // Returns Name alone, so the value never appears in string output, and a Setting with
            // no name gives null.
            return Name; 
        }
    }
}
