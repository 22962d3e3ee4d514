/*
 * Event data naming a reward by its type string and integer amount.
 */
using System;

namespace XMediateAds.Api
{
	    public class Reward : EventArgs
	    {
	        public string type
	        {
	            get;
	            set;
	        }
	
	        public int amount
	        {
	            get;
	            set;
	        }
	    }
}
