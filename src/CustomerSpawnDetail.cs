/*
 * Holds one customer spawn place: its index, its place ID, its scene transform and a busy flag.
 * Each value is exposed through a plain get/set property with no validation.
 */
using UnityEngine;


    public class CustomerSpawnDetail
    {
        //Array index Number
        private int customerID;

        public int CustomerID
        {
            get { return customerID; }
            set { customerID = value; }
        }

        //Array value Number
        private int ID;

        public int PlaceID
        {
            get { return ID; }
            set { ID = value; }
        }

        private Transform placeTransform;

        public Transform PlaceTransform
        {
            get { return placeTransform; }
            set { placeTransform = value; }
        }

        //Bool for whether the place is empty
        private bool isBusy;

        public bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; }
        }


        /// <summary>
        /// Stores the arguments as given. CustomerSpawnHandler passes the loop index for both IDs
        /// and false for busy.
        /// </summary>
        public CustomerSpawnDetail(int customerID, int ID, Transform pTransform, bool isBusy)
        {
            this.customerID = customerID;
            this.ID = ID;
            this.isBusy = isBusy;
            this.placeTransform = pTransform;
        }
    }
