namespace P7DataCenter
{
    /// <summary>
    /// Saved grouping choice for one practitioner on one screen; its columns are held in
    /// PodosatGridViewGroupDetails rows.
    /// </summary>
    public class PodosatGridViewGroup
    {
        public string Group_ID { get; set; }

        //Name of the screen
        public string Group_Screen { get; set; }

        public string Group_PracticionnerID { get; set; }
    }
}
