/*
 * Pairs a practitioner id string and a Practitioner reference with an entity name, an object id
 * string and two non-nullable dates. Nothing here checks that Lock_LockedUntil falls after
 * Lock_LockingDate.
 */
namespace P7DataCenter
{
    using System;
    
    public class LockedRecords
    {
        public string Lock_ID { get; set; }
        public string Lock_PractitionerID { get; set; }
        public string Lock_EntityName { get; set; }
        public System.DateTime Lock_LockingDate { get; set; }
        public string Lock_LockedObjectID { get; set; }
        public System.DateTime Lock_LockedUntil { get; set; }
    
        public virtual Practitioner Practitioner { get; set; }
    }
}
