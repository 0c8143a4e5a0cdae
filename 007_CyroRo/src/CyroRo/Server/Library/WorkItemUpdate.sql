UPDATE ACTIVITY
SET ACT_TSK_ID = @ActTskId, ACT_STARTED = @ActStarted, ACT_FINISHED = @ActFinished, ACT_DESCRIPTION = @ActDescription,
    ACT_RATE = @ActRate, ACT_INVOICED = @ActInvoiced, ACT_EVIDENCE = @ActEvidence
WHERE ACT_ID = @ActId
