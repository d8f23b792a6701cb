namespace P7DataCenter
{
    /// <summary>
    /// One grouped column within a PodosatGridViewGroup.
    /// </summary>
    public class PodosatGridViewGroupDetails
    {
        public string Grde_ID { get; set; }

        //Name of the grid the group should be applied to
        public string Grde_ColumnName { get; set; }

        /// <summary>
        /// Links this column to its parent PodosatGridViewGroup through Group_ID.
        /// </summary>
        public string Grde_GroupID { get; set; }

        //Order for the vlaues of the column : A, B, C,... or 1, 2, 3...
        public byte? Grde_Order { get; set; }
    }
}
