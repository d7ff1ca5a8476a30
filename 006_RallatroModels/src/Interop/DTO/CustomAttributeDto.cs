/*
 * Transfer shape for a custom attribute that converts to and from the model. It splits the model's
 * combined Entities flags into a collection and folds them back.
 */
using Rallatro.Core;
using Rallatro.Models;
using Rallatro.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.Json.Serialization;
using CustomAttribute = Rallatro.Models.CustomAttribute;

namespace Rallatro.Interop
{
    public class CustomAttributeDto
    {
        public int Id { get; set; }
        /// <summary>
        /// Title must be non-empty and at most 100 characters long.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [StringLength(100)]
        public string Title { get; set; }
        [Required(AllowEmptyStrings = false)]
        [StringLength(36)]
        public string Code { get; set; }
        [StringLength(500)]
        public string Comment { get; set; } = string.Empty;
        /// <summary>
        /// Required rejects only a null collection, so an empty one still passes.
        /// </summary>
        [Required]
        public ICollection<AttributeEntities> Entities { get; set; }

        public static CustomAttributeDto FromModel(CustomAttribute attribute)
        {
            // A null model throws rather than producing an empty DTO.
            if (attribute == null)
                throw new ArgumentNullException(nameof(attribute));

            // Entities goes through DeconstructFlags with a predicate that excludes None, and the
            // result is then materialised as an array.
            return new CustomAttributeDto
            {
                Id = attribute.Id,
                Title = attribute.Title,
                Comment = attribute.Comment,
                Code = attribute.Code,
                Entities = EnumUtils
                    .DeconstructFlags<AttributeEntities>(attribute.Entities, x => x != AttributeEntities.None)
                    .ToArray()
            };
        }

        public CustomAttribute ToModel()
        {
            // Entities is folded back into one value by ConstructFlags, and the other fields are
            // copied straight across.
            return new CustomAttribute
            {
                Id = this.Id,
                Code = this.Code,
                Comment = this.Comment,
                Title = this.Title,
                Entities = EnumUtils.ConstructFlags<AttributeEntities>(Entities)
            };
        }
    }
}
