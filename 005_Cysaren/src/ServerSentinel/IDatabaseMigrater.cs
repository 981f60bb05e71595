/*
 * Moves data between two NHibernate session factories. Initialize takes the source and the target,
 * and Migrate then reports progress on two channels, total and current. StepCount gives the number
 * of steps.
 */
using System;
using NHibernate;

namespace Cysaren.ServerSentinel
{
    public interface IDatabaseMigrater
    {
        int StepCount { get; }
        void Initialize(ISessionFactory pSourceSessionFactory, ISessionFactory pTargetSessionFactory);
        void Migrate(IProgress<DetailedProgress> pTotalProgress, IProgress<DetailedProgress> pCurrentProgress);
    }
}
