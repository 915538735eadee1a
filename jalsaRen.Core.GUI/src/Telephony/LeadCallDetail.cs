/*
 * Fills a call detail panel for a lead. It first adds the company or customer name, then an
 * address. The address comes from the lead itself, or from the company (with country) when a
 * company was found and the lead has no street or city. The company is the lead's related customer
 * if there is one. Otherwise it is the company related to the lead's related contact person.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Telephony
{
    public class LeadCallDetail : CallDetailBase
    {
        private System.ComponentModel.IContainer components;

        public LeadCallDetail()
        {
            InitializeComponent();
        }

        public LeadCallDetail(ILocalItemStore itemStore, OutlookItem leadItem, MouseEventHandler mouseEventHandler)
            : base(itemStore, mouseEventHandler)
        {
            InitializeComponent();

            // Only items from the "Leads" folder are accepted. The check runs after
            // InitializeComponent, so the control's layout is already built when the exception is
            // thrown.
            if (leadItem.FolderName != "Leads")
            {
                throw new ArgumentException($"'{leadItem.FolderName}' is invalid FolderName", nameof(leadItem));
            }

            OutlookItem companyItem = this.GetCompanyItem(leadItem);

            if (companyItem != null)
            {
                // A found company wins over the lead's free-text "Customer" field, which is shown
                // only when no company is related and it is not empty.
                this.AddDetail(companyItem, "CompanyName");
            }
            else
            {
                string customerName = leadItem.GetString("Customer");
                if (!string.IsNullOrEmpty(customerName))
                {
                    this.AddDetail(customerName);
                }
            }

            // The lead's own address wins whenever no company is found or the lead has a street or
            // city. For example, a company plus a lead with only a city shows the lead's street
            // and city, and the company's address is skipped.
            if (companyItem == null || !string.IsNullOrEmpty(leadItem.GetString("Street")) || !string.IsNullOrEmpty(leadItem.GetString("City")))
            {
                this.AddDetail(leadItem, "Street", false);
                this.AddDetail(leadItem, "City", false);
            }
            else if (companyItem != null)
            {
                this.AddDetail(companyItem, "Address1Street", false);
                this.AddDetail(companyItem, "Address1City", false);
                this.AddCountryDetail(companyItem, "Address1CountryEn");
            }
        }

        private OutlookItem GetCompanyItem(OutlookItem leadItem)
        {
            jalsaRen.Core.Data.RelationsManager relationsManager = new jalsaRen.Core.Data.RelationsManager(this.itemStore);

            // A directly related customer is tried first, so the contact-person route is only used
            // when there is none.
            var relatedCustomer = relationsManager.GetSingleRelatedItem(leadItem.ItemGuid, "CUSTOMER");

            if (relatedCustomer != null)
            {
                return relatedCustomer;
            }

            var workContactPerson = relationsManager.GetSingleRelatedItem(leadItem.ItemGuid, "CONTACTPERSON");

            // The company is reached through the contact person. The result is null if either the
            // contact person or that person's company is missing.
            return workContactPerson == null ? null : relationsManager.GetSingleRelatedItem(workContactPerson.ItemGuid, "COMPANY");
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so the null check keeps Dispose from
            // throwing.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LeadInboundCallDetail";
            this.ResumeLayout(false);
        }
    }
}
