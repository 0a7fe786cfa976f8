/* What the client sends the handler (main.js's $tw.gather and $tw.invoke, requestManager.js), as the
   server's views expect it. */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

const tick = () => new Promise(r => setTimeout(r, 30));

/* A view as the handler gives it: one state (its layout F) and the actions named. */
function view(items, actions, extra) {
    return Object.assign({ Layouts: { F: { LayoutCommand: 'F', Items: items, TopToolbar: Object.keys(actions || {}).map(n => ({ Type: 'button', PropertyName: n })) } },
        States: { START: { Command: 'START', LayoutCommand: 'F', ActionType: 'state' } }, Actions: actions || {}, DataFields: {} }, extra);
}

/* The client with these views, each state answering data[View + ' ' + Command] (a function of the parameters, or a value). */
function client(views, data) {
    const c = load(f => {
        if (f.view) return views[JSON.parse(f.view).View];
        const a = JSON.parse(f.action), d = data[a.View + ' ' + a.Command];
        return typeof d === 'function' ? d(JSON.parse(f.parameters)) : d;
    });
    c.actions = () => c.posts.filter(f => f.action).map(f => Object.assign(JSON.parse(f.action), { Parameters: JSON.parse(f.parameters) }));
    c.start = async name => { await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), name, 'START', {}); await tick(); };
    return c;
}

test('a subview that lists its rows goes on as a list of rows, each with its own typed values', async () => {
    const c = client({
        Outer: view([{ Type: 'view', ViewName: 'Rows', StateCommand: 'START', PropertyName: 'RelatedPersons' }], { SAVE: { Command: 'SAVE', ActionType: 'action', HasMethod: true } }),
        Rows: view([{ Type: 'list', Items: [{ Type: 'field', PropertyName: 'UsePrimary', FieldType: 'checkbox' }] }])
    }, { 'Outer START': { List: [{ StudentID: 's' }] }, 'Rows START': { List: [{ Firstname: 'Ann', UsePrimary: false }, { Firstname: 'Bob', UsePrimary: true }] } });
    await c.start('Outer');
    c.$('[data-action=SAVE]').click(); await tick();
    assert.deepStrictEqual(c.actions().pop().Parameters.RelatedPersons, [{ Firstname: 'Ann', UsePrimary: false }, { Firstname: 'Bob', UsePrimary: true }]);
});

test("a link sends its ParameterMapping and Parameters, and opens the view and command its row names", async () => {
    const c = client({
        Wards: view([{ Type: 'list', Items: [{ Type: 'field', PropertyName: 'View', FieldType: 'button' }, { Type: 'field', PropertyName: 'Load', FieldType: 'button' }] }], {},
            { ViewLinks: [{ PropertyName: 'View', ActionType: 'viewlink', ViewName: 'Portal', Command: 'VIEW', ParameterMapping: { GuardianOfPersonID: 'PersonID' }, Parameters: { Datasources: ['d1', 'd2'] } },
                { PropertyName: 'Load', ActionType: 'viewlink', GetViewNameFromPropertyName: 'LaunchViewName', GetCommandFromPropertyName: 'LaunchCommand' }] }),
        Portal: view([], {}, { States: { VIEW: { Command: 'VIEW', LayoutCommand: 'F' } } }), Report: view([], {}, { States: { STANDALONE: { Command: 'STANDALONE', LayoutCommand: 'F' } } })
    }, { 'Wards START': { List: [{ PersonID: 'guardian', GuardianOfPersonID: 'ward', LaunchViewName: 'Report', LaunchCommand: 'STANDALONE' }] } });
    await c.start('Wards');
    c.$('[data-action=View]').click(); await tick();
    c.$('[data-action=Load]').click(); await tick();
    const [portal, report] = c.actions().slice(1);
    assert.deepStrictEqual([portal.View, portal.Command, portal.Parameters.PersonID, portal.Parameters.Datasources], ['Portal', 'VIEW', 'ward', ['d1', 'd2']]);
    assert.deepStrictEqual([report.View, report.Command], ['Report', 'STANDALONE']);
});

test("a row's editor gets the row's ParentID under the key name its MapParentIDToOnEdit holds (a resident of an address)", async () => {
    const c = client({
        AddressJoinView: view([{ Type: 'grid', DoubleClickPropertyName: 'EditParentDynamic', ColumnSetup: [{ PropertyName: 'Title' }] }], {},
            { States: { START: { Command: 'START', LayoutCommand: 'F', ActionType: 'state' }, EditParentDynamic: { Command: 'EDITPARENTDYNAMIC', LayoutCommand: 'EDITFORM', ActionType: 'state',
                GetViewNameFromPropertyName: 'EditorViewType', GetCommandFromPropertyName: 'EditParentCommand', GetViewNameParameterMap: { ParentID: 'MapParentIDToOnEdit' }, ParameterMapping: { AddressJoinID: 'PrimaryKeyID' } } } }),
        PersonView: view([], {}, { States: { EDIT: { Command: 'EDIT', LayoutCommand: 'F' } } })
    }, { 'AddressJoinView START': { List: [{ AddressJoinID: 'join', ParentID: 'person', Title: 'Ann', EditorViewType: 'PersonView', EditParentCommand: 'EDIT', MapParentIDToOnEdit: 'PersonID' }] } });
    await c.start('AddressJoinView');
    c.$('tr.tw-row').dblclick(); await tick();
    const edit = c.actions().pop();
    assert.deepStrictEqual([edit.View, edit.Command, edit.Parameters.PersonID], ['PersonView', 'EDIT', 'person']);
});

test("a toolbar button's Map sends the value it names also under the name it maps to (Mark Admission As Left's status as MatriculationStatusID)", async () => {
    /* AdmissionDetailView's LEFTFORM as the view answers it: SaveAndCloseAndSetStatus maps MatriculationStatusIDForLeft. */
    const left = view([{ Type: 'field', PropertyName: 'MatriculationStatusIDForLeft', FieldType: 'picklist', Items: [{ Text: 'Withdrawn', Value: 'withdrawn' }] }], { SaveAndCloseAndSetStatus: { Command: 'SAVEANDCLOSESETSTATUS', ActionType: 'action', HasMethod: true } });
    left.Layouts.F.TopToolbar[0].Map = { MatriculationStatusIDForLeft: 'MatriculationStatusID' };
    const c = client({ AdmissionDetailView: left }, { 'AdmissionDetailView START': { List: [{ AdmissionDetailID: 'd' }] } });
    await c.start('AdmissionDetailView');
    c.$('[data-prop=MatriculationStatusIDForLeft]').val('withdrawn').trigger('change');
    c.$('[data-action=SaveAndCloseAndSetStatus]').click(); await tick();
    assert.strictEqual(c.actions().pop().Parameters.MatriculationStatusID, 'withdrawn');
});

test("a field button's Map sends the value it names as the name it maps to (merge step two's Edit of the person kept)", async () => {
    /* PersonView.MergeView's STEPTWOFORM: two EditPerson buttons, DeletePersonID and KeepPersonID each mapped to PersonID. */
    const edit = id => ({ Type: 'field', PropertyName: 'EditPerson', FieldType: 'button', Map: { [id]: 'PersonID' } });
    const c = client({ MergeView: view([edit('DeletePersonID'), edit('KeepPersonID')], {}, { ViewLinks: [{ PropertyName: 'EditPerson', ActionType: 'viewlink', ViewName: 'NiceView', Command: 'EDIT' }] }),
        NiceView: view([], {}, { States: { EDIT: { Command: 'EDIT', LayoutCommand: 'F' } } })
    }, { 'MergeView START': { List: [{ DeletePersonID: 'gone', KeepPersonID: 'kept' }] } });
    await c.start('MergeView');
    c.$('[data-action=EditPerson]').eq(1).click(); await tick();
    assert.strictEqual(c.actions().pop().Parameters.PersonID, 'kept');
});

test("a state that answers no record draws its form from the parameters it was launched with (Merge People's two people go to Merge)", async () => {
    const c = client({ MergeView: view([{ Type: 'field', PropertyName: 'DeletePersonID' }, { Type: 'field', PropertyName: 'KeepPersonID' }], { Merge: { Command: 'MERGE', ActionType: 'action', HasMethod: true } }) }, { 'MergeView START': {} });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'MergeView', 'START', { DeletePersonID: 'gone', KeepPersonID: 'kept' }); await tick();
    c.$('[data-action=Merge]').click(); await tick();
    const merge = c.actions().pop().Parameters;
    assert.deepStrictEqual([merge.DeletePersonID, merge.KeepPersonID], ['gone', 'kept']);
});

test('dates of a list row go back as dates', async () => {
    const c = client({ Grid: view([{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Start' }] }], { REMOVE: { Command: 'REMOVE', ActionType: 'action', HasMethod: true, Selection: { Required: true } } }) },
        { 'Grid START': { List: [{ TaskID: 't', Start: 'new Date(1700000000000)' }] } });
    await c.start('Grid');
    c.$('tr.tw-row').click(); c.$('[data-action=REMOVE]').click(); await tick();
    assert.strictEqual(c.actions().pop().Parameters.Start, '2023-11-14T22:13:20');
});

test('no field with an empty name is posted', async () => {
    const c = client({ Form: view([{ Type: 'field', PropertyName: '', FieldType: 'hidden' }, { Type: 'field', PropertyName: 'Title' }], { SAVE: { Command: 'SAVE', ActionType: 'action', HasMethod: true } }) },
        { 'Form START': { List: [{ Title: 'T' }] } });
    await c.start('Form');
    c.$('[data-action=SAVE]').click(); await tick();
    assert.deepStrictEqual(Object.keys(c.actions().pop().Parameters), ['Title']);
});

test('a pick list left on its empty choice goes as no value (an optional Overtime Rate Per Type)', async () => {
    const c = client({ Config: view([{ Type: 'field', PropertyName: 'OvertimeRatePerType', FieldType: 'picklist', Items: [{ Text: 'Per Hour', Value: 'PER_HOUR' }] }], { SAVE: { Command: 'SAVE', ActionType: 'action', HasMethod: true } },
        { DataFields: { OvertimeRatePerType: { PropertyName: 'OvertimeRatePerType', Type: 'string' } } }) },
        { 'Config START': { List: [{ Title: 'Drop-in', OvertimeRatePerType: null }] } });
    await c.start('Config');
    c.$('[data-action=SAVE]').click(); await tick();
    assert.strictEqual(c.actions().pop().Parameters.OvertimeRatePerType, null);
});

test('a pick list of a text field left on its empty choice goes as "", one of a key as no value (Edit Person Information\'s Name Prefix, Heard About)', async () => {
    const c = client({ Person: view([{ Type: 'field', PropertyName: 'NamePrefix', FieldType: 'picklist', Items: [{ Text: 'Ms.', Value: 'Ms.' }] },
        { Type: 'field', PropertyName: 'HeardAboutID', FieldType: 'picklist', Items: [{ Text: 'Friend', Value: 'h1' }] }], { SAVE: { Command: 'SAVE', ActionType: 'action', HasMethod: true } },
        { DataFields: { NamePrefix: { PropertyName: 'NamePrefix', Type: 'string' }, HeardAboutID: { PropertyName: 'HeardAboutID', Type: 'guid' } } }) },
        { 'Person START': { List: [{ PersonID: 'p', Firstname: 'Norah', NamePrefix: '', HeardAboutID: null }] } });
    await c.start('Person');
    c.$('[data-action=SAVE]').click(); await tick();
    const sent = c.actions().pop().Parameters;
    assert.deepStrictEqual([sent.NamePrefix, sent.HeardAboutID], ['', null]);
});

test("a grid's requests carry its layout's InitialSort as the modifiers' Sort (an academic year's School Days, Date descending)", async () => {
    const c = client({ SchoolDays: { DataFields: {}, States: { FORPARENT: { Command: 'FORPARENT', LayoutCommand: 'FORPARENTFORM' } }, Layouts: { FORPARENTFORM: { LayoutCommand: 'FORPARENTFORM',
        InitialSort: { PropertyName: 'Date', Direction: 'descending' }, Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Date', Width: 120, Type: 'value' }, { PropertyName: 'SchoolDayTypeTitle', Width: 120, Type: 'value' }] }] } } } },
        { 'SchoolDays FORPARENT': { List: [{ Date: 'new Date(1788220800000)', SchoolDayTypeTitle: 'School Day' }], Total: 366 } });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'SchoolDays', 'FORPARENT', { ParentID: 'y1' }); await tick();
    c.$('.tw-paging button').last().click(); await tick();
    assert.deepStrictEqual(c.posts.filter(f => f.action).map(f => JSON.parse(f.modifiers).Sort), [{ Date: 'descending' }, { Date: 'descending' }]);
});

test("a grid asks its paging item's InitialPageSize and offers its PageSizes, a choice asking the first page of that size (Leads at 10 a page)", async () => {
    const c = client({ Leads: { DataFields: {}, States: { GRID: { Command: 'GRID', LayoutCommand: 'G' } }, Layouts: { G: { LayoutCommand: 'G',
        BottomToolbar: [{ Type: 'paging', UsePaging: true, InitialPageSize: 10, PageSizes: [10, 25, 50, 100] }], Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Lastname' }] }] } } } },
        { 'Leads GRID': { List: [{ Lastname: 'Page' }], Total: 12 } });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'Leads', 'GRID', {}); await tick();
    c.$('.tw-paging button').last().click(); await tick();
    c.$('.tw-paging select').val('25').trigger('change'); await tick();
    assert.deepStrictEqual(c.posts.filter(f => f.action).map(f => JSON.parse(f.modifiers)).map(m => [m.Start, m.Limit]), [[0, 10], [10, 10], [0, 25]]);
});

test('a confirmation the server asks for is shown with its answer buttons and the answer sent back', async () => {
    const ask = { Validations: { WasSuccessful: false, ExceptionsWarningsAndFatals: [{ ResultWarningLevel: '5', ReturnAnyConfirmationResult: true, Message: 'Are you sure you want to Delete this user?' }] } };
    const c = client({ Users: view([{ Type: 'field', PropertyName: 'UserID' }], { DELETE: { Command: 'DELETE', ActionType: 'action', HasMethod: true } }) },
        { 'Users START': { List: [{ UserID: 'u' }] }, 'Users DELETE': p => p.Confirmed ? { Validations: { WasSuccessful: true } } : ask });
    await c.start('Users');
    c.$('[data-action=DELETE]').click(); await tick();
    assert.match(c.$('.tw-modal').text(), /Are you sure you want to Delete this user\?/);
    c.$('.tw-modal [data-action=Yes]').click(); await tick();
    assert.strictEqual(c.actions().pop().Parameters.Confirmed, true);
});

test("a Warning the server answers where nothing failed is asked too, and its Yes sent back as Confirmed (a recurring gift's Skip next installment)", async () => {
    const ask = { Validations: { WasSuccessful: true, ExceptionsWarningsAndFatals: [{ ResultWarningLevel: '2', ReturnAnyConfirmationResult: false, Message: 'Are you sure you want to remove the next scheduled payment?' }] } };
    const c = client({ Gifts: view([{ Type: 'field', PropertyName: 'DonationRecurTemplateID' }], { SkipNext: { Command: 'SkipNext', ActionType: 'action', HasMethod: true } }) },
        { 'Gifts START': { List: [{ DonationRecurTemplateID: 'g' }] }, 'Gifts SkipNext': p => p.Confirmed ? { Validations: { WasSuccessful: true } } : ask });
    await c.start('Gifts');
    c.$('[data-action=SkipNext]').click(); await tick();
    assert.match(c.$('.tw-modal').text(), /Are you sure you want to remove the next scheduled payment\?/);
    c.$('.tw-modal [data-action=Yes]').click(); await tick();
    assert.strictEqual(c.actions().pop().Parameters.Confirmed, true);
});

test('a file the server answers with is posted for the browser to save', async () => {
    const c = client({ Docs: view([{ Type: 'field', PropertyName: 'DocumentID' }], { DOWNLOAD: { Command: 'DOWNLOAD', ActionType: 'action', HasMethod: true, IsFileDownload: true } }) },
        { 'Docs START': { List: [{ DocumentID: 'd' }] } });
    await c.start('Docs');
    let sent = null;
    c.window.HTMLFormElement.prototype.submit = function () { sent = { target: this.target, action: this.elements.action.value, parameters: this.elements.parameters.value }; };
    c.$('[data-action=DOWNLOAD]').click(); await tick();
    assert.strictEqual(c.actions().length, 1);
    assert.strictEqual(c.$('iframe[name="' + sent.target + '"]').length, 1);
    assert.deepStrictEqual([JSON.parse(sent.action).Command, JSON.parse(sent.parameters).DocumentID], ['DOWNLOAD', 'd']);
});

test('after a save the next state is loaded with the saved record\'s key', async () => {
    const c = client({ Gift: view([{ Type: 'field', PropertyName: 'Amount' }], { SAVE: { Command: 'SAVE', ActionType: 'action', HasMethod: true, OnSuccessChangeToCommand: 'COMPLETE', ApplyParametersOnReturn: ['DonationID'] } },
        { States: { START: { Command: 'START', LayoutCommand: 'F' }, COMPLETE: { Command: 'COMPLETE', LayoutCommand: 'F' } } }) },
        { 'Gift START': { List: [{ DonationID: 'pre-made', Amount: 5 }] }, 'Gift SAVE': { Validations: { WasSuccessful: true, Data: { DonationID: 'saved' } } }, 'Gift COMPLETE': { List: [{}] } });
    await c.start('Gift');
    c.$('[data-action=SAVE]').click(); await tick();
    const complete = c.actions().pop();
    assert.deepStrictEqual([complete.Command, complete.Parameters.DonationID], ['COMPLETE', 'saved']);
});

test("a saved window's summary that its rule hides is not asked, and the save's message shows (New Donation's saved recurring gift)", async () => {
    for (const [data, asked] of [[{ DonationRecurTemplateID: 'r1' }, []], [{ DonationID: 'd1' }, ['d1']]]) {
        const summary = { Type: 'view', ViewName: 'Edit', StateCommand: 'SMALLSUMMARY', DeferLoad: true, DataAwareness: { PropertyName: 'DonationID', Value: 'null', Type: 'hide' } };
        const donation = view([{ Type: 'field', PropertyName: 'Amount' }], { SAVE: { Command: 'SAVE', ActionType: 'action', HasMethod: true, OnSuccessChangeToCommand: 'COMPLETE', ApplyParametersOnReturn: ['DonationID', 'DonationRecurTemplateID'] } },
            { States: { START: { Command: 'START', LayoutCommand: 'F' }, COMPLETE: { Command: 'COMPLETE', LayoutCommand: 'C' } } });
        donation.Layouts.C = { LayoutCommand: 'C', Items: [summary] };
        const c = client({ New: donation, Edit: view([], {}, { States: { SMALLSUMMARY: { Command: 'SMALLSUMMARY', LayoutCommand: 'F' } } }) },
            { 'New START': { List: [{ DonationID: 'unsaved', Amount: 25 }] }, 'New SAVE': { Validations: { WasSuccessful: true, Message: 'Saved.', Data: data } }, 'New COMPLETE': { List: [data] }, 'Edit SMALLSUMMARY': { List: [{}] } });
        await c.start('New');
        c.$('[data-action=SAVE]').click(); await tick();
        assert.deepStrictEqual([c.actions().filter(a => a.Command === 'SMALLSUMMARY').map(a => a.Parameters.DonationID), c.$('.tw-info').text()], [asked, 'Saved.']);
    }
});

test("the values an action answers that its ApplyParametersOnReturn names are the form's, and go with the next save (a payment plan's Toggle On/Offline)", async () => {
    const c = client({ Plan: view([{ Type: 'field', FieldType: 'template', Template: '{{#if IsPaidOffline}}Paid Offline{{/if}}{{#equal IsPaidOffline false}}Paid Online{{/equal}}' }],
        { ToggleOffline: { Command: 'ToggleOffline', ActionType: 'action', HasMethod: true, ApplyParametersOnReturn: ['IsPaidOffline'] }, SAVE: { Command: 'SAVE', ActionType: 'action', HasMethod: true } }) },
        { 'Plan START': { List: [{ PaymentPlanID: 'p1', IsPaidOffline: true }] }, 'Plan ToggleOffline': { Validations: { WasSuccessful: true, Data: { IsPaidOffline: false } } }, 'Plan SAVE': { Validations: { WasSuccessful: true } } });
    await c.start('Plan');
    c.$('[data-action=ToggleOffline]').click(); await tick();
    assert.strictEqual(c.$('.tw-template').text(), 'Paid Online');
    c.$('[data-action=SAVE]').click(); await tick();
    assert.strictEqual(c.actions().pop().Parameters.IsPaidOffline, false);
});

test('a Cancel (ActionLibrary.Close) closes its window without asking the server', async () => {
    const c = client({ Gift: view([{ Type: 'field', PropertyName: 'Amount' }], { CLOSE: { Command: 'CLOSE', ActionType: 'action', Cancel: true } }) }, { 'Gift START': { List: [{ Amount: 5 }] } });
    await c.$tw.launchWindow('Gift', 'START', {}, 'Edit Donation', null); await tick();
    c.$('.tw-modal [data-action=CLOSE]').click(); await tick();
    assert.deepStrictEqual([c.$('.tw-modal').length, c.actions().map(a => a.Command)], [0, ['START']]);
});

test('a Close reads its Dirty label ("Cancel") once a field of its form has changed', async () => {
    const c = client({ Gift: view([{ Type: 'field', PropertyName: 'Amount' }], { CLOSE: { Command: 'CLOSE', ActionType: 'action', Cancel: true, Label: { Text: 'Close' }, Dirty: { Label: { Text: 'Cancel', IconClass: 'tw-icon-cancel' } } } }) }, { 'Gift START': { List: [{ Amount: 5 }] } });
    await c.start('Gift');
    c.$('[data-prop=Amount]').val('6').trigger('change');
    assert.strictEqual(c.$('[data-action=CLOSE]').text(), 'Cancel');
});

test('a Close in a view the menu opened in a tab closes that tab, as its x does (Quick Add Student)', async () => {
    const c = client({ Admin: view([{ Type: 'container', ContainerType: 'tabs', ListenForLaunchSignals: true, Items: [] }]),
        QuickAdd: view([{ Type: 'field', PropertyName: 'Firstname' }], { CLOSE: { Command: 'CLOSE', ActionType: 'action', Cancel: true } }) }, { 'Admin START': { List: [{}] }, 'QuickAdd START': { List: [{}] } });
    await c.start('Admin');
    await c.$tw.launchSignal('QuickAdd', 'START', {}, 'Quick Add Student', c.$('.tw-view-root').data('tw-inst')); await tick();
    c.$('.tw-tab-pane [data-action=CLOSE]').click(); await tick();
    assert.deepStrictEqual([c.$('.tw-tab-head').length, c.$('.tw-tab-pane').length], [0, 0]);
});

test("a save that closes its tab leaves the menu's other tabs open (Quick Add Student's Save and Back)", async () => {
    const c = client({ Admin: view([{ Type: 'container', ContainerType: 'tabs', ListenForLaunchSignals: true, Items: [] }]), Reports: view([]),
        QuickAdd: view([], { BACK: { Command: 'SAVEBACK', ActionType: 'action', HasMethod: true, Close: true } }) },
        { 'Admin START': { List: [{}] }, 'Reports START': { List: [{}] }, 'QuickAdd START': { List: [{}] }, 'QuickAdd SAVEBACK': { Validations: { WasSuccessful: true } } });
    await c.start('Admin');
    const admin = c.$('.tw-view-root').data('tw-inst');
    await c.$tw.launchSignal('Reports', 'START', {}, 'Report Viewer', admin); await c.$tw.launchSignal('QuickAdd', 'START', {}, 'Quick Add Student', admin); await tick();
    c.$('.tw-tab-pane [data-action=BACK]').click(); await tick();
    assert.strictEqual(c.$('.tw-tab-head').text(), 'Report Viewer×');
});

test("after a save the command of the view OnSuccessChangeToViewName names is opened in its place", async () => {
    const c = client({ QuickAdd: view([{ Type: 'field', PropertyName: 'StudentID' }], { SAVE: { Command: 'SAVEQUICKADDANDCONTINUE', ActionType: 'action', HasMethod: true, OnSuccessChangeToCommand: 'EDIT', OnSuccessChangeToViewName: 'StudentView' } }),
        StudentView: view([{ Type: 'field', PropertyName: 'Firstname' }], {}, { States: { EDIT: { Command: 'EDIT', LayoutCommand: 'F' } } }) },
        { 'QuickAdd START': { List: [{ StudentID: 's1' }] }, 'QuickAdd SAVEQUICKADDANDCONTINUE': { Validations: { WasSuccessful: true } }, 'StudentView EDIT': { List: [{ Firstname: 'Ann' }] } });
    await c.start('QuickAdd');
    c.$('[data-action=SAVE]').click(); await tick();
    const edit = c.actions().pop();
    assert.deepStrictEqual([edit.View, edit.Command, edit.Parameters.StudentID, c.$('[data-prop=Firstname]').val()], ['StudentView', 'EDIT', 's1', 'Ann']);
});

test("a state that UseExplainForData is asked in ExplainMode and lists the steps it answers (the gradebook's Explain Calculations)", async () => {
    const steps = { Type: 'list', PropertyName: 'Explanations', Items: [{ Type: 'field', FieldType: 'template', Template: '{{Message}}' }] };
    const c = client({ GradingView: view([steps], {}, { States: { START: { Command: 'EXPLAIN', LayoutCommand: 'F', UseExplainForData: true } } }) },
        { 'GradingView EXPLAIN': { List: [{ Explanations: [{ Message: 'Assessment entered: 8.00000 (Points)' }] }] } });
    await c.start('GradingView');
    assert.strictEqual(JSON.parse(c.posts.pop().action).ExplainMode, true);
    assert.strictEqual(c.$('.tw-list').text().trim(), 'Assessment entered: 8.00000 (Points)');
});

test("a toolbar button's Parameters go with its action, as a link's own do (Help's FeatureID)", async () => {
    const course = view([], { ViewHelp: { PropertyName: 'ViewHelp', ActionType: 'viewlink', ViewName: 'FeatureHelpView', Command: 'ACCORDIAN' } });
    course.Layouts.F.TopToolbar[0].Parameters = { FeatureID: 'f1' };
    const c = client({ CourseView: course, FeatureHelpView: view([], {}, { States: { ACCORDIAN: { Command: 'ACCORDIAN', LayoutCommand: 'F' } } }) }, { 'CourseView START': { List: [{}] } });
    await c.start('CourseView');
    c.$('[data-action=ViewHelp]').click(); await tick();
    assert.deepStrictEqual([c.actions().pop().Command, c.actions().pop().Parameters.FeatureID], ['ACCORDIAN', 'f1']);
});

test("a date-time drawn as its date goes back with the time of day it holds (Check Out Now's pre-filled check-out time)", async () => {
    const c = client({ CheckOut: view([{ Type: 'field', PropertyName: 'CheckOutDateTime' }], { SaveCheckOut: { Command: 'SaveCheckOut', ActionType: 'action', HasMethod: true } },
        { DataFields: { CheckOutDateTime: { PropertyName: 'CheckOutDateTime', Type: 'datetime' } } }) }, { 'CheckOut START': { List: [{ CheckOutDateTime: 'new Date(1796742000000)' }] } });
    await c.start('CheckOut');
    c.$('[data-action=SaveCheckOut]').click(); await tick();
    assert.strictEqual(c.actions().pop().Parameters.CheckOutDateTime, '2026-12-08T15:00:00');
});

test("a button in the list of the form's one record runs with the form's typed values (Write Reports' bottom Save of a narrative)", async () => {
    const c = client({ Narrative: view([{ Type: 'field', FieldType: 'htmleditor', PropertyName: 'NarrativeText' }, { Type: 'list', Items: [{ Type: 'field', FieldType: 'button', PropertyName: 'SaveNarrative' }] }],
        { SaveNarrative: { Command: 'SAVENARRATIVE', ActionType: 'action', HasMethod: true } }) }, { 'Narrative START': { List: [{ AssessmentNarrativeID: 'n', NarrativeText: '' }] } });
    await c.start('Narrative');
    c.$('[data-prop=NarrativeText]').val('Works hard.').change();
    c.$('.tw-list [data-action=SaveNarrative]').click(); await tick();
    assert.deepStrictEqual([c.actions().pop().Parameters.NarrativeText, c.actions().pop().Command], ['Works hard.', 'SAVENARRATIVE']);
});
