namespace P7DataCenter
{
    /// <summary>
    /// Saved grid filter for one practitioner and one grid. Up to two conditions on the same member
    /// can be combined through Filt_LogicalOperator.
    /// </summary>
    public class PodosatGridViewFilter
    {
        #region Properties

        /// <summary>
        /// Key used to find this saved filter.
        /// </summary>
        public string Filt_ID { get; set; }

        //Member to be filtered
        public string Filt_Member { get; set; }

        //Date or Text
        public string Filt_Type { get; set; }

        //First member
        public string Filt_Operator { get; set; }

        //Asc or Desc
        public string Filt_Direction { get; set; }

        //Case-sensitive or not
        public bool? Filt_CaseSenstive { get; set; }

        //Seconde member
        public string Filt_Value2 { get; set; }

        //Case-sensitive or not for the second member
        public bool? Filt_CaseSensitive2 { get; set; }

        //Operator for the second member
        public string Filt_Operator2 { get; set; }

        //AND or OR
        public string Filt_LogicalOperator { get; set; }

        //Blob containing the LINQ Expression for the filter
        public byte[] Filt_Value { get; set; }

        //practitioner that created the filter. Used to display, on a practitioner level,
        //the selected filter of the grid
        public string Filt_PracticionnerID { get; set; }

        //Name of the grid the filter should be applied to
        public string Filt_GridName { get; set; }

        #endregion
    }
}
