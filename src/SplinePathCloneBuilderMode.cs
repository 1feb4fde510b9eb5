/*
 * Choice between cloning items individually or as one group.
 */
using UnityEngine;

public enum SplinePathCloneBuilderMode
{
    CloneIndividual,
    CloneGroup
}
