/*
 * Lets callers start, force or stop the quality check.
 */
using UnityEngine;

public interface IQualityApplicationController : IApplicationController
{
    void beginCheckQuality();
    void checkQualityImmediately();
    void stopCheck();
}
