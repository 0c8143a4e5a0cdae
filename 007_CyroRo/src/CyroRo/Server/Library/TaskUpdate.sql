UPDATE TASK
SET TSK_PARENT_ID = @TskParentId, TSK_ORDER = @TskOrder, TSK_NAME = @TskName, TSK_NICKNAME = @TskNickname,
    TSK_NICKNAME_UQ = @TskNicknameUq, TSK_DESCRIPTION = @TskDescription, TSK_FAVOURITE = @TskFavourite,
    TSK_HIDDEN = @TskHidden, TSK_CONTAINER = @TskContainer, TSK_RATE = @TskRate, TSK_INIT_INVOICED = @TskInitInvoiced
WHERE TSK_ID = @TskId
