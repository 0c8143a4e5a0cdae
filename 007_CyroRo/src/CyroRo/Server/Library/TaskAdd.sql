INSERT INTO TASK (TSK_PARENT_ID, TSK_ORDER, TSK_NAME, TSK_NICKNAME, TSK_NICKNAME_UQ, TSK_DESCRIPTION, TSK_CREATED,
    TSK_FAVOURITE, TSK_HIDDEN, TSK_CONTAINER, TSK_RATE, TSK_INIT_INVOICED)
VALUES (@TskParentId, @TskOrder, @TskName, @TskNickname, @TskNicknameUq, @TskDescription, @TskCreated,
    @TskFavourite, @TskHidden, @TskContainer, @TskRate, @TskInitInvoiced)
