/*
 * Records up to two teaching engagements of a trainee in one row, each slot holding module, batch,
 * course, TSP and round as text, plus a Deleted flag.
 */
using System;

namespace BRARERIX.Entity.Participant
{
    public class TeachingEngagement : BaseEntity<int>
    {
        public Trainee Trainee { get; set; }
        public string ModuleTaught1 { get; set;}
        public string BatchId1 { get; set; }
        public string Course1 { get; set; }
        public string TSP1 { get; set; }
        public string Round1 { get; set; }

        public string ModuleTaught2 { get; set; }
        public string BatchId2 { get; set; }
        public string Course2 { get; set; }
        public string TSP2{ get; set; }
        public string Round2 { get; set; }

        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
