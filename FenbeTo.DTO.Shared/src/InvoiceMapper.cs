using System;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
    /// <summary>
    /// <para>* 	TYPE: CLASS</para>
    /// <para>* 	NAME: InvoiceMapper</para>
    /// <para>* 	PROJECT: FenbeTo.DTO</para>
    /// <para>* 	PURPOSE: Extends the 'MapperBase&lt;T, K&gt;' base class to provide a concrete, type-specific implementation 
    /// of all mapper operations that can be performed between the 'Invoice' Model class and its corresponding 
    /// 'InvoiceDTO' DTO class.</para>
    /// </summary>
    public class InvoiceMapper: MapperBase<Invoice, InvoiceDTO>
    {
        /// <summary>
        /// <para>* 	TYPE: PROPERTY (SINGLE EXPRESSION CHAIN)</para>
        /// <para>* 	NAME: SelectorExpression</para>
        /// <para>* 	SCOPE: Public</para>
        /// <para>-----------------------------</para>
        /// <para>* 	RETURNS: An expression which maps an 'Invoice' object 
        /// to an 'InvoiceDTO' object.</para>
        /// </summary>
        public override Expression<Func<Invoice, InvoiceDTO>> SelectorExpression 
        {
            // The selector is returned as an expression tree, not a compiled delegate, so a query
            // provider can translate it into the data query. Any member added here must be
            // something that provider can translate.
            get
            {
                // The squad null checks keep the projection from failing when an invoice has no
                // squad; SquadName and SquadDescription then come back null. Only ID, not the
                // squad row, is needed to set the link back in MapToModel.
                return p => new InvoiceDTO
                {
				    ID = p.ID,
				    Name = p.Name,
				    ShortDescription = p.ShortDescription,
				    Notes = p.Notes,
				    Amount = p.Amount,
				    IsActive = p.IsActive,
				    AuthorID = p.AuthorID,
				    DateCreated = p.DateCreated,
				    NumberOfDaysDue = p.NumberOfDaysDue,
				    AcademyID = p.AcademyID,
				    Completed = p.Completed,
				    IsRecurring = p.IsRecurring,
				    LengthInMonths = p.LengthInMonths,
				    DayOfTheMonth = p.DayOfTheMonth,
				    EntireSquad = p.EntireSquad,
				    SquadID = p.SquadID,
				    ParentInvoiceID = p.ParentInvoiceID,
					SquadName = p.Squad != null ? p.Squad.Name : null,
					SquadDescription = p.Squad != null ? p.Squad.Description : null

                };
            }
        }

		/// <summary>
        /// <para>* 	TYPE: METHOD (Instance)</para>
        /// <para>* 	NAME: MapToModel</para>
        /// <para>* 	SCOPE: Public</para>
        /// <para>-----------------------------</para>
        /// <para>* 	PARAMETERS: 
		/// <para>** 'dto' which is the DTO that will be mapped to its coressponding Model object, and</para>
		/// <para>** 'model' which is the Model object that 'dto' will be mapped to</para>
		/// </para>
        /// <para>-----------------------------</para>
        /// <para>* 	RETURNS: Nothing</para>
		/// <para>-----------------------------</para>
        /// <para>* 	OPERATIONS:</para>
		/// <para>** 	Set 'model' properties to the values of corressponding 'dto' properties</para>
        /// </summary>
		///<param name="dto">InvoiceDTO</param>
		///<param name="model">Invoice</param>
        public override void MapToModel(InvoiceDTO dto, Invoice model)
        {
            // ID is copied like any other field, so the dto must carry the ID of the model it is
            // being applied to, or the model's key is overwritten.
            model.ID = dto.ID;
            model.Name = dto.Name;
            model.ShortDescription = dto.ShortDescription;
            model.Notes = dto.Notes;
            model.Amount = dto.Amount;
            model.IsActive = dto.IsActive;
            model.AuthorID = dto.AuthorID;
            model.DateCreated = dto.DateCreated;
            model.NumberOfDaysDue = dto.NumberOfDaysDue;
            model.AcademyID = dto.AcademyID;
            model.Completed = dto.Completed;
            model.IsRecurring = dto.IsRecurring;
            model.LengthInMonths = dto.LengthInMonths;
            model.DayOfTheMonth = dto.DayOfTheMonth;
            model.EntireSquad = dto.EntireSquad;
            // SquadName and SquadDescription are read-only on the way back: they are never written
            // to the model, so editing them on the dto changes nothing stored. The squad link is
            // changed only through SquadID.
            model.SquadID = dto.SquadID;
            model.ParentInvoiceID = dto.ParentInvoiceID;
        }
    }
}
