/*
 * Describes one entry of button, type, image path, action, controller and name strings.
 * Modu_OrderableByPrac is a nullable bool, so it may be true, false or null.
 */
namespace P7DataCenter
{
    using System;
    
    public class Moduls
    {
        public string Modu_ID { get; set; }
        public string Modu_ButtonName { get; set; }
        public string Modu_Type { get; set; }
        public string Modu_ImagePath { get; set; }
        public string Modu_ActionName { get; set; }
        public string Modu_ControllerName { get; set; }
        public string Modu_Name { get; set; }
        public Nullable<bool> Modu_OrderableByPrac { get; set; }
    }
}
