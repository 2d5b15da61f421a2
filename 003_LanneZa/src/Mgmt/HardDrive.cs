/*
 * Holds three strings for a drive: model, type and serial number. Each is read and written through
 * a property with no checks, so null or empty values pass straight through.
 */
using System;

namespace LanneZa.Mgmt
{
    class HardDrive
    {
        private string model;
        private string type;
        private string serialNo;

        public string Model
        {
            get { return model; }
            set { model = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public string SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; }
        }

    }
}
