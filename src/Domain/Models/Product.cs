/*
 * Stored product: a Guid key plus one identifier string.
 */
namespace DSCC.CW1._brivotix.Domain.Models
{
    using System;

    public class Product
    {
        public Guid Id { get; set; }

        public string Identifier { get; set; }
    }
}
