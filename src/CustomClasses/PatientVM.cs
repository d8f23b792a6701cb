using System;

namespace P7DataCenter.CustomClasses
{
    /// <summary>
    /// Custom class.
    /// </summary>
    public class PatientVM
    {
        /// <summary>
        /// Gets or sets the value of Pati_ID.
        /// </summary>
        public string Pati_ID { get; set; }
        /// <summary>
        /// Gets or sets the value of Pati_BirthDate.
        /// </summary>
        public DateTime? Pati_BirthDate { get; set; }
        /// <summary>
        /// Gets or sets the value of Pati_FirstName.
        /// </summary>
        public string Pati_FirstName { get; set; }
        /// <summary>
        /// Gets or sets the value of Pati_LastName.
        /// </summary>
        public string Pati_LastName { get; set; }
        /// <summary>
        /// Gets or sets the value of City_Name.
        /// </summary>
        public string City_Name { get; set; }
        /// <summary>
        /// Gets or sets the value of Status.
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Gets or sets the value of Gender.
        /// </summary>
        public string Gender { get; set; }
        /// <summary>
        /// Gets or sets the value of ShoeSize.
        /// </summary>
        public int ShoeSize { get; set; }
        /// <summary>
        /// Gets or sets the value of Tag.
        /// </summary>
        public string Tag { get; set; }
        /// <summary>
        /// Gets or sets the value of Pati_CarteVitaleID.
        /// </summary>
        public string Pati_CarteVitaleID { get; set; }
        /// <summary>
        /// Gets or sets the value of Pati_MobileNumber.
        /// </summary>
        public string Pati_MobileNumber { get; set; }
        /// <summary>
        /// Gets or sets the value of EqualImagePath.
        /// </summary>
        public string EqualImagePath { get; set; }
        /// <summary>
        /// Gets the value of BirthDateString.
        /// </summary>
        public string BirthDateString { get { return string.Format("{0:dd-MM-yyyy}", this.Pati_BirthDate); } }
        /// <summary>
        /// Gets the value of FullName.
        /// </summary>
        public string FullName { get { return this.Pati_FirstName + " " + this.Pati_LastName; } }
        /// <summary>
        /// Gets the value of ReverseFullName.
        /// </summary>
        public string ReverseFullName { get { return this.Pati_LastName + " " + this.Pati_FirstName; } }
        /// <summary>
        /// Gets the value of Display.
        /// </summary>
        public string Display { get { return this.FullName + " (" + this.BirthDateString + ")"; } }
        /// <summary>
        /// Initializes a new instance of the P7DataCenter.CustomClasses.PatientVM class.
        /// </summary>
        public PatientVM(string gender, int shoeSize)
        {
            // Only gender and shoe size are filled here. The identifier, names and birth date stay
            // null. Because Pati_BirthDate is null, BirthDateString formats to an empty string and
            // Display ends in "()". FullName and ReverseFullName are a lone space until the names
            // are set, since concatenation treats null as empty. Any code that shows or searches
            // these objects sees those values.
            this.Gender = gender;
            // The shoe size is stored exactly as passed, with no range check, so zero or a
            // negative number is kept as given. Because it is a plain int and not nullable, zero
            // cannot be told apart from a size that was never supplied. The parameterless
            // constructor also leaves it at zero.
            this.ShoeSize = shoeSize;
        }
        /// <summary>
        /// Initializes a new instance of the P7DataCenter.CustomClasses.PatientVM class.
        /// </summary>
        public PatientVM()
        {
        }
    }
}
