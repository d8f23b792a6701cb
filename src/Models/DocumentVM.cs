namespace P7DataCenter.Models
{
    public class DocumentVM
    {
    }
}
