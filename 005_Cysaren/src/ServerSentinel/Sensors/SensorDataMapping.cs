/*
 * Maps SensorData for NHibernate. The id comes from a hi/lo generator, and each check result is
 * stored in its own column. The status flag is stored as its enum name, and the link to the
 * originating sensor is not cascaded.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using NHibernate.Mapping.ByCode.Conformist;
    using NHibernate.Type;
    using Sensors;
    using Cysaren.DataModel.Sensors;

    public class SensorDataMapping : ClassMapping<SensorData>
    {
        public SensorDataMapping()
        {
            this.Id(p => p.Id, i =>
            {
                i.Generator(NHibernate.Mapping.ByCode.Generators.HighLow);
                i.Length(10);
                // An Id of -1 marks an instance as unsaved, so NHibernate inserts it instead of
                // updating it.
                i.UnsavedValue(-1);
            });
            this.Property(p => p.CheckTime);
            this.Property(p => p.ErrorMessage);
            this.Property(p => p.GUID);
            this.Property(p => p.ResponseTime);
            this.Property(p => p.Status);
            // EnumStringType stores the SensorStatus member name as text rather than its numeric
            // value.
            this.Property(p => p.StatusFlag, i => i.Type<EnumStringType<SensorStatus>>());
            // With Cascade None, saving a reading never saves or updates its DataOrigin.
            this.ManyToOne(p => p.DataOrigin, i => i.Cascade(NHibernate.Mapping.ByCode.Cascade.None));
        }
    }
}
