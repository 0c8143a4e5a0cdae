UPDATE RUNNING
SET RUN_TSK_ID = @RunPrjId, RUN_STARTED = @RunStarted, RUN_DESCRIPTION = @RunDescription, RUN_EVIDENCE = @RunEvidence,
    RUN_RATE = @RunRate, RUN_INVOICED = @RunInvoiced
